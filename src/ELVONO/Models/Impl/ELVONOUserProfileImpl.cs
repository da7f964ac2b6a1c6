/*
 * Maps an ELVONOUserProfile to and from JSON. Create builds the object and runs Init, which reads
 * the base fields, then the user id, update stamp, avatar, nick, mood, and the privileged and
 * anonymous flags. ToJson adds those seven keys after the base's output, with the flags wrapped in
 * JSONData.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOUserProfileImpl : ELVONOUserProfile
    {
        private const string KEY_USER_ID = "userId";
        private const string KEY_UPDATED = "updated";
        private const string KEY_AVATAR = "avatar";
        private const string KEY_NICK = "nick";
        private const string KEY_USER_MOOD = "userMood";
        private const string KEY_ELVONO_USER_ID = "elvonoUserId";
        private const string KEY_IS_PRIVILEGED = "isPrivileged";
        private const string KEY_IS_ANONYMOUS = "isAnonymous";

        private ELVONOUserProfileImpl()
        {
        }

        public static ELVONOUserProfileImpl Create(JSONClass dict)
        {
            var result = new ELVONOUserProfileImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            UserId = FIZZJSONParser.GetString(dict, KEY_USER_ID, ClassName);
            // Updated is kept as the raw string from the JSON; no time parsing is done here.
            Updated = FIZZJSONParser.GetString(dict, KEY_UPDATED, ClassName);
            var avatarJson = FIZZJSONParser.GetJSONClass(dict, KEY_AVATAR, ClassName);
            // Without an avatar object, Avatar stays null, and ToJson then writes an empty string
            // in its place.
            if (avatarJson != null)
            {
                Avatar = ELVONOAvatarInfoImpl.Create(avatarJson);
            }

            Nick = FIZZJSONParser.GetString(dict, KEY_NICK, ClassName);
            UserMood = FIZZJSONParser.GetString(dict, KEY_USER_MOOD, ClassName);
            // Both flags go straight into properties with internal setters, so other code in the
            // assembly may change them later.
            IsPrivileged = FIZZJSONParser.GetBool(dict, KEY_IS_PRIVILEGED, ClassName);
            IsAnonymous = FIZZJSONParser.GetBool(dict, KEY_IS_ANONYMOUS, ClassName);
        }

        public override JSONClass ToJson()
        {
            var jsonClass = base.ToJson();
            jsonClass.Add(KEY_USER_ID, UserId);
            jsonClass.Add(KEY_UPDATED, Updated);
            jsonClass.Add(KEY_AVATAR, Avatar != null ? Avatar.ToJson() : string.Empty);
            jsonClass.Add(KEY_NICK, Nick);
            jsonClass.Add(KEY_USER_MOOD, UserMood);
            jsonClass.Add(KEY_IS_PRIVILEGED, new JSONData(IsPrivileged));
            jsonClass.Add(KEY_IS_ANONYMOUS, new JSONData(IsAnonymous));
            return jsonClass;
        }
    }
}
