using ELVONO.ELVONOEnum;
using ELVONO.Models;

namespace ELVONO.Requests
{
    /// <summary>
    /// Accepting or turning down an invite, or withdrawing a join request; RoomStatus is the status it leads to.
    /// </summary>
    public interface IFIZZUpdateJoinRoomRequest : IFIZZObject
    {
        string RoomId { get; }
        ELVONORoomUserStatus RoomStatus { get; }
    }
}
