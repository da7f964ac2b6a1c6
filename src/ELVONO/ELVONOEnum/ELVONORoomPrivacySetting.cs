namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// Who may join a room.
    /// </summary>
    public enum ELVONORoomPrivacySetting
    {
        RoomPrivacySettingPublic,
        RoomPrivacySettingPrivateInviteOnly,
        RoomPrivacySettingPrivateInviteOnlyPassword,
        RoomPrivacySettingPrivateClosed,
        RoomPrivacySettingSecret
    }
}
