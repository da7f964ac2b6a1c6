/*
 * Parses and writes ELVONOGameProfile. The base ids come first, then name, app id and three
 * boolean flags, under keys that match between Init and ToJson, so the output can go back into
 * Create.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;
using UnityEngine;

namespace ELVONO.Models.Impl
{
    /// <summary>
    /// Declared public, unlike the other Impl classes here, so Create can be called from outside
    /// the assembly.
    /// </summary>
    public class ELVONOGameProfileImpl : ELVONOGameProfile
    {
        /// <summary>
        /// KEY_NAME maps the appName key to the AppName property.
        /// </summary>
        private const string KEY_NAME = "appName";
        private const string KEY_APP_ID = "appId";
        private const string KEY_IS_ONLINE = "isOnline";
        private const string KEY_CAN_CREATE_USER_ROOM = "canCreateUserRooms";
        private const string KEY_CREATE_PRIVATE_CHATS = "canCreatePrivateChats";

        private ELVONOGameProfileImpl() { }

        public static ELVONOGameProfileImpl Create(JSONClass dict)
        {
            ELVONOGameProfileImpl result = new ELVONOGameProfileImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            // Base first, so the ObjectId reference is reserved before the profile fields are
            // read.
            base.Init(dict);
            AppName = FIZZJSONParser.GetString(dict, KEY_NAME, ClassName);
            AppId = FIZZJSONParser.GetString(dict, KEY_APP_ID, ClassName);
            IsOnline = FIZZJSONParser.GetBool(dict, KEY_IS_ONLINE, ClassName);
            CanCreateUserRooms = FIZZJSONParser.GetBool(dict, KEY_CAN_CREATE_USER_ROOM, ClassName);
            CanCreatePrivateChats = FIZZJSONParser.GetBool(dict, KEY_CREATE_PRIVATE_CHATS, ClassName);
        }

        /// <summary>
        /// Written under the same keys Init reads, after the base's className, objectId and
        /// internal id.
        /// </summary>
        public override JSONClass ToJson()
        {
            JSONClass jsonObj = base.ToJson();
            jsonObj.Add(KEY_NAME, AppName);
            jsonObj.Add(KEY_APP_ID, AppId);
            jsonObj.Add(KEY_IS_ONLINE, new JSONData(IsOnline));
            jsonObj.Add(KEY_CAN_CREATE_USER_ROOM, new JSONData(CanCreateUserRooms));
            jsonObj.Add(KEY_CREATE_PRIVATE_CHATS, new JSONData(CanCreatePrivateChats));
            return jsonObj;
        }
    }
}
