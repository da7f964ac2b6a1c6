/*
 * Model of an app-defined action: after the shared action keys, Init reads the data key as a
 * string, so whatever payload the action carries arrives as text in Data.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOCustomActionImpl : ELVONOActionImpl, IFIZZCustomAction
    {
        private const string KEY = "data";

        public string Data { get; private set; }

        public static ELVONOCustomActionImpl Create(JSONClass dict)
        {
            var action = new ELVONOCustomActionImpl();
            action.Init(dict);
            return action;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            Data = FIZZJSONParser.GetString(dict, KEY, ClassName);
        }
    }
}
