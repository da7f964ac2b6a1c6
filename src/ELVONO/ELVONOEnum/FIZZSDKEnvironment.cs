namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// The chat service environment the SDK connects to.
    /// </summary>
    public enum FIZZSDKEnvironment
    {
        FIZZSDKDevelopmentEnvironment,
        FIZZSDKProductionEnvironment
    }
}
