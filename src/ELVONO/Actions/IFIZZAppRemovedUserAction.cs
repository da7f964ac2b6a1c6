namespace ELVONO.Actions
{
    /// <summary>
    /// The app removed UserId from the room.
    /// </summary>
    public interface IFIZZAppRemovedUserAction : IFIZZAction
    {
    }
}
