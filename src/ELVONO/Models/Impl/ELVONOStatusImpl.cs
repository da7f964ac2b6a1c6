/*
 * Parses and writes ELVONOStatus. After the base ids, state and reason are read as ints cast to
 * their enums, and remaining time is read as a long. ToJson writes all three back under the same
 * keys.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOStatusImpl : ELVONOStatus
    {
        private const string KEY_STATE = "state";
        private const string KEY_STATE_REASON = "stateReason";
        private const string KEY_REMAINING_TIME = "remainingTime";

        private ELVONOStatusImpl() { }

        public static ELVONOStatusImpl Create(JSONClass dict)
        {
            ELVONOStatusImpl result = new ELVONOStatusImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            // The casts keep any int, including values that name no enum member.
            State = (ELVONOState)FIZZJSONParser.GetInt(dict, KEY_STATE, ClassName);
            StateReason = (ELVONOStateReason)FIZZJSONParser.GetInt(dict, KEY_STATE_REASON, ClassName);
            // Read as a long to match the property's type.
            RemainingTime = FIZZJSONParser.GetLong(dict, KEY_REMAINING_TIME, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass jsonObj = base.ToJson();
            // Enums are written back as ints, the form Init reads.
            jsonObj.Add(KEY_STATE, new JSONData((int)State));
            jsonObj.Add(KEY_STATE_REASON, new JSONData((int)StateReason));
            jsonObj.Add(KEY_REMAINING_TIME, new JSONData(RemainingTime));
            return jsonObj;
        }
    }
}
