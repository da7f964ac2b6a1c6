namespace ELVONO.Actions
{
    /// <summary>
    /// A moderator removed KickedUserId from the room.
    /// </summary>
    public interface IFIZZKickUserAction : IFIZZAction
    {
        string KickedUserId { get; }
    }
}
