using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;

namespace ELVONO.Models
{
    /// <summary>
    /// Not a ELVONOObject, so it has no ObjectId and takes no reference counts.
    /// </summary>
    public abstract class ELVONOLanguage
    {
        protected ELVONOLanguage() { }

        public string Name { get; protected set; }
        public string Code { get; protected set; }
        public ELVONOChatLanguage LangType { get; protected set; }
    };
}
