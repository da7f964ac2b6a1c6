/*
 * Builds ELVONOAppMeta from a JSON object and writes it back. Create runs Init, which lets the
 * base read objectId and the internal id first, then reads each scalar key and builds one
 * ELVONOAvatarInfoImpl per entry of the avatars array. ToJson reverses this and nests each
 * avatar's own JSON.
 */
using ELVONO.FIZZJSON;
using System.Collections.Generic;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOAppMetaImpl : ELVONOAppMeta
    {
        /// <summary>
        /// KEY VALUE
        /// </summary>
        private const string KEY_PUBLIC_CDN = "publicCDN";
        private const string KEY_AVATAR_URI = "avatarUri";
        private const string KEY_APP_NAME = "appName";
        private const string KEY_APP_ID = "appId";
        private const string KEY_DEFAULT_NICK = "defaultUserNick";
        private const string KEY_IS_TRANSLATION_ENABLED = "isTranslationEnabled";
        private const string KEY_AVATARS = "avatars";
        private const string KEY_ROOM_USER_LIMIT = "roomUserLimit";
        private const string KEY_PERMITTED_ROOM_SETTTINGS = "permittedRoomSettings";
        private const string KEY_DEV_METAS = "devMeta";

        /// <summary>
        /// Private, so instances come only through Create, which always runs Init.
        /// </summary>
        private ELVONOAppMetaImpl() { }

        public static ELVONOAppMetaImpl Create(JSONClass dict)
        {
            ELVONOAppMetaImpl result = new ELVONOAppMetaImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            // The base call must come first: it sets ObjectId, which reserves the reference this
            // object holds in ELVONOObjectManager.
            base.Init(dict);
            PublicCDN = FIZZJSONParser.GetString(dict, KEY_PUBLIC_CDN, ClassName);
            AvatarUri = FIZZJSONParser.GetString(dict, KEY_AVATAR_URI, ClassName);
            AppName = FIZZJSONParser.GetString(dict, KEY_APP_NAME, ClassName);
            AppId = FIZZJSONParser.GetString(dict, KEY_APP_ID, ClassName);
            DefaultUserNick = FIZZJSONParser.GetString(dict, KEY_DEFAULT_NICK, ClassName);
            IsTranslationEnabled = FIZZJSONParser.GetBool(dict, KEY_IS_TRANSLATION_ENABLED, ClassName);
            RoomUserLimit = FIZZJSONParser.GetInt(dict, KEY_ROOM_USER_LIMIT, ClassName);
            DevMeta = FIZZJSONParser.GetString(dict, KEY_DEV_METAS, ClassName);
            // A fresh list is made on every Init, so the avatars reflect only this dict.
            Avatars = new List<ELVONOAvatarInfo>();

            JSONArray jsonArray = FIZZJSONParser.GetJSONArray(dict, KEY_AVATARS, ClassName);
            // Each element goes through AsObject and becomes its own ELVONOObject, holding its own
            // reference on its ObjectId.
            foreach (JSONNode node in jsonArray)
            {
                Avatars.Add(ELVONOAvatarInfoImpl.Create(node.AsObject));
            }
        }

        /// <summary>
        /// The base adds className, here the runtime type name. Init does not read className back,
        /// and every other key written here is one Init reads, so Create(ToJson()) rebuilds the
        /// same values.
        /// </summary>
        public override JSONClass ToJson()
        {
            JSONClass jsonObj = base.ToJson();
            jsonObj.Add(KEY_PUBLIC_CDN, PublicCDN);
            jsonObj.Add(KEY_AVATAR_URI, AvatarUri);
            jsonObj.Add(KEY_APP_NAME, AppName);
            jsonObj.Add(KEY_APP_ID, AppId);
            jsonObj.Add(KEY_DEFAULT_NICK, DefaultUserNick);
            jsonObj.Add(KEY_IS_TRANSLATION_ENABLED, new JSONData(IsTranslationEnabled));
            jsonObj.Add(KEY_ROOM_USER_LIMIT, new JSONData(RoomUserLimit));
            jsonObj.Add(KEY_DEV_METAS, DevMeta);
            JSONArray jobjAvatars = new JSONArray();
            // A null Avatars writes an empty array, so the avatars key is always present.
            if (Avatars != null)
            {
                foreach (ELVONOAvatarInfo avatarInfo in Avatars)
                {
                    jobjAvatars.Add(avatarInfo.ToJson());
                }
            }
            jsonObj.Add(KEY_AVATARS, jobjAvatars);
            return jsonObj;
        }
    }
}
