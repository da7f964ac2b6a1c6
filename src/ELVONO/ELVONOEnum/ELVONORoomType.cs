namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// Default rooms belong to the app, private rooms join two users, user rooms are groups users made.
    /// </summary>
    public enum ELVONORoomType
    {
        RoomTypeDefault,
        RoomTypePrivateRoom,
        RoomTypeUserRoom
    }
}
