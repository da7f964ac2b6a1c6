using ELVONO.Models;

namespace ELVONO.Requests.Impl
{
    /// <summary>
    /// Base of the requests the native side builds and keeps by ObjectId until they are processed.
    /// </summary>
    internal abstract class ELVONORequestImpl : ELVONOObject
    {
    }
}
