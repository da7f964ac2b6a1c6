namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// How a user came into a room.
    /// </summary>
    public enum ELVONORoomJoinMethod
    {
        RoomJoinMethodCreated,
        RoomJoinMethodPublic,
        RoomJoinMethodPassword,
        RoomJoinMethodInvite,
        RoomJoinMethodRequest
    }
}
