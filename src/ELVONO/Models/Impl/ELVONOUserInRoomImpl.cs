/*
 * Parses and writes one room member. Create runs Init, which reads the base fields, then
 * profileId, then the status and role integers cast to their enums. ToJson writes the same three
 * keys after the base's output, turning the enums back into integers. ELVONORoomImpl.ToJson puts
 * each member's ToJson output into its membersList array.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOUserInRoomImpl : ELVONOUserInRoom
    {
        private const string KEY_PROFILE_ID = "profileId";
        private const string KEY_USER_STATUS = "userStatus";
        private const string KEY_USER_ROLE = "userRole";

        private ELVONOUserInRoomImpl()
        {
        }

        public static ELVONOUserInRoomImpl Create(JSONClass dict)
        {
            var result = new ELVONOUserInRoomImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            ProfileId = FIZZJSONParser.GetString(dict, KEY_PROFILE_ID, ClassName);

            UserStatus = (ELVONORoomUserStatus)FIZZJSONParser.GetInt(dict, KEY_USER_STATUS, ClassName);
            UserRole = (ELVONORoomUserRole)FIZZJSONParser.GetInt(dict, KEY_USER_ROLE, ClassName);
        }

        public override JSONClass ToJson()
        {
            var jsonClass = base.ToJson();

            jsonClass.Add(KEY_PROFILE_ID, ProfileId);
            jsonClass.Add(KEY_USER_STATUS, new JSONData((int)UserStatus));
            jsonClass.Add(KEY_USER_ROLE, new JSONData((int)UserRole));

            return jsonClass;
        }
    }
}
