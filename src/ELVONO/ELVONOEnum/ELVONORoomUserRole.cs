namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// A member's rights in a room; moderators and up manage it.
    /// </summary>
    public enum ELVONORoomUserRole
    {
        RoleRoomListener,
        RoleRoomMember,
        RoleRoomModerator,
        RoleRoomSuperModerator
    }
}
