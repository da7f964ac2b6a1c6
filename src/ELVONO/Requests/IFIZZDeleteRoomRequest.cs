using ELVONO.Models;

namespace ELVONO.Requests
{
    /// <summary>
    /// A request to delete a room.
    /// </summary>
    public interface IFIZZDeleteRoomRequest : IFIZZObject
    {

    }
}
