using ELVONO.Models;

namespace ELVONO.Requests
{
    /// <summary>
    /// A moderator's answer to a pending join request.
    /// </summary>
    public interface IFIZZUpdatePendingJoinRoomRequest : IFIZZObject
    {
        ELVONOPendingJoinRoomRequestInfo PendingJoinRoomRequest { get; }
    }
}
