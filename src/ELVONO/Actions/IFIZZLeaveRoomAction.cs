namespace ELVONO.Actions
{
    /// <summary>
    /// UserId left the room.
    /// </summary>
    public interface IFIZZLeaveRoomAction : IFIZZAction
    {
    }
}
