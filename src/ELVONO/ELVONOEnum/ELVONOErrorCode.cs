namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// Why a request failed; the native side sends the number as errorCode.
    /// </summary>
    public enum ELVONOErrorCode
    {
        ErrorCodeUnknown,
        ErrorCodeConnectionTimeout,
        ErrorCodeConnectionFailed,
        ErrorCodeNotInitialized,
        ErrorCodeRequestFailed
    }
}
