namespace ELVONO.Actions
{
    /// <summary>
    /// UserId invited InvitedUserId to the room.
    /// </summary>
    public interface IFIZZRoomInviteAction : IFIZZAction
    {
        string InvitedUserId { get; }
    }
}
