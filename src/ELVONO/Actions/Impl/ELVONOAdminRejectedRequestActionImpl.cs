/*
 * Model of an admin turning down a join request: Create builds it and runs Init, which reads the
 * shared action keys through the base class and then the id stored under rejectedUserId.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOAdminRejectedRequestActionImpl : ELVONOActionImpl, IFIZZAdminRejectedRequestAction
    {
        private const string KEY = "rejectedUserId";

        public string RejectedUserId { get; private set; }

        public static ELVONOAdminRejectedRequestActionImpl Create(JSONClass dict)
        {
            var action = new ELVONOAdminRejectedRequestActionImpl();
            action.Init(dict);
            return action;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            RejectedUserId = FIZZJSONParser.GetString(dict, KEY, ClassName);
        }
    }
}
