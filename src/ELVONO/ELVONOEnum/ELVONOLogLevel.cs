namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// How much the native side logs.
    /// </summary>
    public enum ELVONOLogLevel
    {
        LogLevelNone,
        LogLevelError,
        LogLevelWarning,
        LogLevelInfo,
        LogLevelVerbose
    }
}
