/*
 * Parses a room user record from JSON. Create builds the object and runs Init, which reads the
 * base fields first and then userId, userNick and joinMethod from their keys.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    public class ELVONORoomUserDataImpl : ELVONORoomUserData
    {
        private const string KEY_USER_ID = "userId";
        private const string KEY_USER_NICK = "userNick";
        private const string KEY_JOIN_METHOD = "joinMethod";

        private ELVONORoomUserDataImpl()
        {
        }

        public static ELVONORoomUserDataImpl Create(JSONClass dict)
        {
            var result = new ELVONORoomUserDataImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            UserId = FIZZJSONParser.GetString(dict, KEY_USER_ID, ClassName);
            UserNick = FIZZJSONParser.GetString(dict, KEY_USER_NICK, ClassName);
            // joinMethod arrives as an integer and is cast directly to ELVONORoomJoinMethod.
            JoinMethod = (ELVONORoomJoinMethod)FIZZJSONParser.GetInt(dict, KEY_JOIN_METHOD, ClassName);
        }
    }
}
