/*
 * Turns a room summary from JSON into an ELVONOSearchedRoom and back. Create runs Init on a new
 * object. Init reads the base fields, then the id, name, limit, count, type and privacy setting,
 * and the avatar last. ToJson writes the base fields and then the same seven keys, with the enum
 * and integer values wrapped in JSONData.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOSearchedRoomImpl : ELVONOSearchedRoom
    {
        private const string KEY_ROOM_ID = "roomId";
        private const string KEY_NAME = "name";
        private const string KEY_AVATAR = "avatar";
        private const string KEY_TYPE = "type";
        private const string KEY_USER_LIMIT = "userLimit";
        private const string KEY_USER_COUNT = "userCount";
        private const string KEY_ROOM_SETTINGS = "roomSettings";

        private ELVONOSearchedRoomImpl()
        {
        }

        public static ELVONOSearchedRoomImpl Create(JSONClass dict)
        {
            var result = new ELVONOSearchedRoomImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);

            RoomId = FIZZJSONParser.GetString(dict, KEY_ROOM_ID, ClassName);
            Name = FIZZJSONParser.GetString(dict, KEY_NAME, ClassName);
            // Limit and count are read independently, and neither is checked against the other.
            UserLimit = FIZZJSONParser.GetInt(dict, KEY_USER_LIMIT, ClassName);
            UserCount = FIZZJSONParser.GetInt(dict, KEY_USER_COUNT, ClassName);
            // Type and RoomSettings arrive as integers and are cast to their enums without a range
            // check.
            Type = (ELVONORoomType)FIZZJSONParser.GetInt(dict, KEY_TYPE, ClassName);
            RoomSettings = (ELVONORoomPrivacySetting)FIZZJSONParser.GetInt(dict, KEY_ROOM_SETTINGS, ClassName);

            var avatarJson = FIZZJSONParser.GetJSONClass(dict, KEY_AVATAR, ClassName);
            // Without an avatar object, Avatar keeps its default null, and ToJson then writes an
            // empty string under the avatar key.
            if (avatarJson != null)
            {
                Avatar = ELVONOAvatarInfoImpl.Create(avatarJson);
            }
        }

        public override JSONClass ToJson()
        {
            var jsonClass = base.ToJson();
            jsonClass.Add(KEY_ROOM_ID, RoomId);
            jsonClass.Add(KEY_NAME, Name);
            jsonClass.Add(KEY_AVATAR, Avatar != null ? Avatar.ToJson() : string.Empty);
            jsonClass.Add(KEY_TYPE, new JSONData((int)Type));
            jsonClass.Add(KEY_USER_LIMIT, new JSONData(UserLimit));
            jsonClass.Add(KEY_USER_COUNT, new JSONData(UserCount));
            jsonClass.Add(KEY_ROOM_SETTINGS, new JSONData((int)RoomSettings));
            return jsonClass;
        }
    }
}
