namespace ELVONO.Actions
{
    /// <summary>
    /// UserId turned down their invite to the room.
    /// </summary>
    public interface IFIZZUserRejectedInviteAction : IFIZZAction
    {
    }
}
