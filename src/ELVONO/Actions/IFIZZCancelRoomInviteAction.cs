namespace ELVONO.Actions
{
    /// <summary>
    /// UserId withdrew the invite of InviteUserId.
    /// </summary>
    public interface IFIZZCancelRoomInviteAction : IFIZZAction
    {
        string InviteUserId { get; }
    }
}
