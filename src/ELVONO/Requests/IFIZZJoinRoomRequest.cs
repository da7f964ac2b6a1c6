using ELVONO.Models;

namespace ELVONO.Requests
{
    /// <summary>
    /// A request to join a room, with its password where the room has one.
    /// </summary>
    public interface IFIZZJoinRoomRequest : IFIZZObject
    {

    }
}
