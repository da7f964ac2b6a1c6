namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// Why the service is not active.
    /// </summary>
    public enum ELVONOStateReason
    {
        StateReasonNone,
        StateReasonMaintenance
    }
}
