namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// A user's standing in a room.
    /// </summary>
    public enum ELVONORoomUserStatus
    {
        RoomUserStatusNone,
        RoomUserStatusJoined,
        RoomUserStatusInvited,
        RoomUserStatusJoinRequestSent,
        RoomUserStatusJoinRequestRejected,
        RoomUserStatusKicked,
        RoomUserStatusLeft,
        RoomUserStatusAdminCanceledJoinRequest
    }
}
