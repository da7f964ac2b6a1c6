namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// What a pending room request is: an invite the room sent, or a join request waiting for the room's admins. The
    /// values are the requests view's modes that list them (2: the player's rooms, 3: one room's requests).
    /// </summary>
    public enum ELVONORoomRequestType
    {
        RoomRequestTypeInAppInvite = 2,
        RoomRequestTypeMembershipPending = 3
    }
}
