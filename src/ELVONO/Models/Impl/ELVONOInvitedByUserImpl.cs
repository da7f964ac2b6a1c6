/*
 * Builds an ELVONOInvitedByUser from a JSON object and writes it back. Create is the only way to
 * construct one: it makes the object and runs Init. Init lets the base read its fields first, then
 * takes nick, avatar and user id from their keys.
 */
using ELVONO.Models.Impl;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOInvitedByUserImpl : ELVONOInvitedByUser
    {
        private const string KEY_NICK = "nick";
        private const string KEY_AVATAR = "avatar";
        private const string KEY_USER_ID = "userId";

        private ELVONOInvitedByUserImpl()
        {
        }

        public static ELVONOInvitedByUserImpl Create(JSONClass dict)
        {
            var result = new ELVONOInvitedByUserImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {

            base.Init(dict);

            Nick = FIZZJSONParser.GetString(dict, KEY_NICK, ClassName);
            var avatarJson = FIZZJSONParser.GetJSONClass(dict, KEY_AVATAR, ClassName);
            // When GetJSONClass yields null, Avatar keeps its default null.
            if (avatarJson != null)
            {
                Avatar = ELVONOAvatarInfoImpl.Create(avatarJson);
            }

            UserId = FIZZJSONParser.GetString(dict, KEY_USER_ID, ClassName);

        }

        public override JSONClass ToJson()
        {
            var jsonClass = base.ToJson();

            jsonClass.Add(KEY_NICK, Nick);
            // With no avatar, an empty string is written under the avatar key instead of an
            // object.
            jsonClass.Add(KEY_AVATAR, Avatar != null ? Avatar.ToJson() : string.Empty);
            jsonClass.Add(KEY_USER_ID, UserId);

            return jsonClass;
        }
    }
}
