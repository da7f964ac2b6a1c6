/*
 * Error model with a typed code and a message, filled by ELVONOErrorImpl.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;

namespace ELVONO.Models
{
    public abstract class ELVONOError : ELVONOObject
    {
        protected ELVONOError() { }

        public ELVONOErrorCode ErrorCode { get; protected set; }
        public string ErrorMessage { get; protected set; }

        /// <summary>
        /// An enum code prints by name when it is a defined member, otherwise as a number.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[ELVONOError: ErrorCode={0}, ErrorMessage={1}]", ErrorCode, ErrorMessage);
        }
    } 
}
