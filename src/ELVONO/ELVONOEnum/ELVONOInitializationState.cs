namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// How far FIZZSDK.Initialize has got.
    /// </summary>
    public enum ELVONOInitializationState
    {
        NotInitialized,
        Initializing,
        Initialized,
        Failed
    }
}
