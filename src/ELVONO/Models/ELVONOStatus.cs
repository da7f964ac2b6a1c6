/*
 * Service state, the reason for it and a remaining-time value, as ELVONOStatusImpl reads them from
 * JSON.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;

namespace ELVONO.Models
{
    public abstract class ELVONOStatus : ELVONOObject
    {
        protected ELVONOStatus() { }

        public ELVONOState State { get; protected set; }
        public ELVONOStateReason StateReason { get; protected set; }
        public long RemainingTime { get; protected set; }
    };
}
