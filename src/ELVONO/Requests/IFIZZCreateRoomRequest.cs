using ELVONO.Models;

namespace ELVONO.Requests
{
    /// <summary>
    /// A request to create a room; RoomId is set once it is processed.
    /// </summary>
    public interface IFIZZCreateRoomRequest : IFIZZObject
    {
        string RoomId { get; }
    }
}
