namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// The chat service's state for this app.
    /// </summary>
    public enum ELVONOState
    {
        StateActive,
        StateSuspensionImminent,
        StateSuspended
    }
}
