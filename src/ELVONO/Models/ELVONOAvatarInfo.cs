/*
 * Full and thumbnail avatar URLs that callers can only read, filled by ELVONOAvatarInfoImpl.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.Models
{
    public abstract class ELVONOAvatarInfo : ELVONOObject
    {
        protected ELVONOAvatarInfo() { }

        public string AvatarUrl{ get; protected set; }
        public string AvatarThumbUrl { get; protected set; }
    };
}
