namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// What a user hides from others; flags combine.
    /// </summary>
    [System.Flags]
    public enum ELVONOUserPrivacyFlags
    {
        UserPrivacyNone = 0,
        UserPrivacyHideMood = 1,
        UserPrivacyHidePresence = 2
    }
}
