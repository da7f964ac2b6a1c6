/*
 * Describes a profile change as two parts: an integer bitmask saying which properties changed, and
 * a "profileSettings" JSON object holding the new values. Create runs Init, which reads the mask
 * and the settings object and, when the settings are present, copies the status, presence, privacy
 * and nick values out of them into typed fields. ToJson does not rebuild the settings from those
 * fields; it re-emits the mask and the settings object Init kept. The DidUpdate methods answer
 * "did this change" by testing bits in the mask, not by checking whether a value was present in
 * the settings.
 */
#pragma warning disable 1591
using UnityEngine;
using UnityEngine.Networking;
using ELVONO.ELVONOEnum;
using FIZZJSON = ELVONO.FIZZJSON;

using ELVONO.Utils;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOUpdateProfileRequestImpl : ELVONORequestImpl, IFIZZUpdateProfileRequest
    {
        private const string KEY_PROFILE_SETTINGS = "profileSettings";
        private const string KEY_UPDATED_PROPERTIES = "updatedProperties";

        /// <summary>
        /// Keys inside the profileSettings object; the "status" key is the one that fills
        /// UpdatedMood.
        /// </summary>
        public const string KEY_STATUS_KEY = "status";
        public const string KEY_PRESENCE_KEY = "presence";
        public const string KEY_PRIVACY_KEY = "privacy";
        public const string KEY_NICK_KEY = "nick";
        public const string KEY_AVATAR_KEY = "avatar";

        /// <summary>
        /// Each flag is a separate bit, so several can be combined in one mask: a mood change
        /// together with a nick change is 1 | 8 = 9.
        /// </summary>
        private const int HEX_PROPERTY_MOOD = 1 << 0;
        private const int HEX_PROPERTY_PRESENCE = 1 << 1;
        private const int HEX_PROPERTY_PRIVACY = 1 << 2;
        private const int HEX_PROPERTY_NICK = 1 << 3;

        /// <summary>
        /// Bit value 16, tested by DidUpdateAvatar.
        /// </summary>
        private const int HEX_PROPERTY_AVATAR = 1 << 4;

        private ELVONOUpdateProfileRequestImpl()
        {
        }

        /// <summary>
        /// Kept as the received object so ToJson can send it back unchanged, including keys that
        /// Init does not extract.
        /// </summary>
        private FIZZJSON.JSONClass ProfileSettings { get; set; }

        private int UpdatedProperties { get; set; }

        private string updatedMood;
        public string UpdatedMood
        {
            get { return updatedMood; }
        }

        private ELVONOPresence updatedPresence;
        public ELVONO.ELVONOEnum.ELVONOPresence UpdatedPresence
        {
            get { return updatedPresence; }
        }

        private ELVONOUserPrivacyFlags updatedPrivacy;
        public ELVONOUserPrivacyFlags UpdatedPrivacy
        {
            get { return updatedPrivacy; }
        }

        private string updatedNick;
        public string UpdatedNick
        {
            get { return updatedNick; }
        }

        public static ELVONOUpdateProfileRequestImpl Create(FIZZJSON.JSONClass dict)
        {
            ELVONOUpdateProfileRequestImpl instance = new ELVONOUpdateProfileRequestImpl();
            instance.Init(dict);
            return instance;
        }

        protected override void Init(FIZZJSON.JSONClass dict)
        {
            base.Init(dict);

            UpdatedProperties = FIZZJSONParser.GetInt(dict, KEY_UPDATED_PROPERTIES, this.ClassName);
            ProfileSettings = FIZZJSONParser.GetJSONClass(dict, KEY_PROFILE_SETTINGS, this.ClassName);
            // Without a settings object, the typed fields keep their defaults: null for the
            // strings and zero for the enums.
            if (this.ProfileSettings != null)
            {

                this.updatedMood = FIZZJSONParser.GetString(this.ProfileSettings, KEY_STATUS_KEY, this.ClassName);
                // Presence and privacy are cast from integers with no range check.
                this.updatedPresence = (ELVONOPresence)FIZZJSONParser.GetInt(this.ProfileSettings, KEY_PRESENCE_KEY, this.ClassName);
                this.updatedPrivacy = (ELVONOUserPrivacyFlags)FIZZJSONParser.GetInt(this.ProfileSettings, KEY_PRIVACY_KEY, this.ClassName);
                this.updatedNick = FIZZJSONParser.GetString(this.ProfileSettings, KEY_NICK_KEY, this.ClassName);

            }
        }


        public override FIZZJSON.JSONClass ToJson()
        {
            FIZZJSON.JSONClass ret = base.ToJson();

            // The mask is wrapped as JSON data so it is serialized as a number, the form Init
            // reads back.
            ret.Add(KEY_UPDATED_PROPERTIES, new FIZZJSON.JSONData(UpdatedProperties));
            ret.Add(KEY_PROFILE_SETTINGS, this.ProfileSettings);

            return ret;
        }

        /// <summary>
        /// Tests the mood bit, since the "status" key is the one that carries the mood text.
        /// </summary>
        public bool DidUpdateStatus()
        {
            return DidUpdateProperty(HEX_PROPERTY_MOOD);
        }

        public bool DidUpdatePresence()
        {
            return DidUpdateProperty(HEX_PROPERTY_PRESENCE);
        }

        public bool DidUpdatePrivacy()
        {
            return DidUpdateProperty(HEX_PROPERTY_PRIVACY);
        }

        public bool DidUpdateNick()
        {
            return DidUpdateProperty(HEX_PROPERTY_NICK);
        }

        public bool DidUpdateAvatar()
        {
            return DidUpdateProperty(HEX_PROPERTY_AVATAR);
        }

        public bool DidUpdateProperty(int property)
        {
            // A property counts as updated only if all of its bits are set. With mask 9, nick
            // gives 9 & 8 = 8, so true, and presence gives 9 & 2 = 0, so false. A combined
            // argument of 3 gives 9 & 3 = 1, which is not 3, so false. An argument of 0 always
            // returns true.
            return (UpdatedProperties & property) == property;
        }
    }
}
