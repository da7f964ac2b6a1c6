namespace ELVONO.Actions
{
    /// <summary>
    /// The app removed KickedUserId from the room.
    /// </summary>
    public interface IFIZZAppKickedUserAction : IFIZZAction
    {
        string KickedUserId { get; }
    }
}
