using ELVONO.Models;

namespace ELVONO.Actions
{
    /// <summary>
    /// Something a user did in a room, as the room's history keeps it. UnixTimeStamp is in
    /// milliseconds; IsSelfAction is true for the current user's own actions.
    /// </summary>
    public interface IFIZZAction : IFIZZObject
    {
        string RoomId { get; }
        string UserId { get; }
        string Nick { get; }
        long UnixTimeStamp { get; }
        bool IsSelfAction { get; }
    }
}
