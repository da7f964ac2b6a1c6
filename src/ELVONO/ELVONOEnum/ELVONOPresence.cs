namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// Whether a user shows as online.
    /// </summary>
    public enum ELVONOPresence
    {
        PresenceOnline,
        PresenceAway,
        PresenceOffline
    }
}
