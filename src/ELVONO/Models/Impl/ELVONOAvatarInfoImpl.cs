/*
 * Reads and writes the full and thumbnail avatar URLs on top of the base objectId and internal id.
 * Create is the only way to build one, and each instance holds a reference on its ObjectId.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOAvatarInfoImpl : ELVONOAvatarInfo
    {
        /// <summary>
        /// KEY VALUE
        /// </summary>
        private const string KEY_AVATAR_URL = "avatarUrl"; // string
        private const string KEY_AVATAR_THUMB_URL = "avatarThumbUrl"; // string

        private ELVONOAvatarInfoImpl() { }

        public static ELVONOAvatarInfoImpl Create(JSONClass dict)
        {
            ELVONOAvatarInfoImpl result = new ELVONOAvatarInfoImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            // Base first, so ObjectId is set and reserved before the URL fields are read.
            base.Init(dict);
            AvatarUrl = FIZZJSONParser.GetString(dict, KEY_AVATAR_URL, ClassName);
            AvatarThumbUrl = FIZZJSONParser.GetString(dict, KEY_AVATAR_THUMB_URL, ClassName);
        }

        public override JSONClass ToJson()
        {
            // Key names match Init, so this output can be fed back to Create.
            JSONClass jsonObj = base.ToJson();
            jsonObj.Add(KEY_AVATAR_URL, AvatarUrl);
            jsonObj.Add(KEY_AVATAR_THUMB_URL, AvatarThumbUrl);
            return jsonObj;
        }
    }
}
