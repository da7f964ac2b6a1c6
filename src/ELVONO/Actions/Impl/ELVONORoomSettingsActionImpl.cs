/*
 * Model of a change to a room's settings: Init reads the shared action keys, then the name,
 * avatar, user limit, privacy setting and change mask. Each DidUpdate method tests one bit of that
 * mask. Every value is read whether or not its bit is set, so a field whose bit is clear holds
 * whatever the JSON carried for it.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Models;
using ELVONO.Models.Impl;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    /// <summary>
    /// updatedProperties is a bit mask of what changed: 1 name, 2 avatar, 4 password, 8 room
    /// settings, 16 user limit.
    /// </summary>
    internal class ELVONORoomSettingsActionImpl : ELVONOActionImpl, IFIZZRoomSettingsAction
    {
        private const string KEY_NAME = "name";
        private const string KEY_AVATAR = "avatar";
        private const string KEY_USER_LIMIT = "userLimit";
        private const string KEY_ROOM_SETTINGS = "roomSettings";
        private const string KEY_UPDATED_PROPERTIES = "updatedProperties";

        /// <summary>
        /// Bits combine: a mask of 18 is 2 | 16, so DidUpdateAvatar and DidUpdateUserLimit return
        /// true and the other three return false.
        /// </summary>
        private const int PROPERTY_NAME = 1 << 0;
        private const int PROPERTY_AVATAR = 1 << 1;
        private const int PROPERTY_PASSWORD = 1 << 2;
        private const int PROPERTY_ROOM_SETTINGS = 1 << 3;
        private const int PROPERTY_USER_LIMIT = 1 << 4;

        private int m_updatedProperties;

        public string Name { get; private set; }
        public ELVONOAvatarInfo Avatar { get; private set; }
        public string UserLimit { get; private set; }
        public ELVONORoomPrivacySetting RoomSettings { get; private set; }

        public static ELVONORoomSettingsActionImpl Create(JSONClass dict)
        {
            var action = new ELVONORoomSettingsActionImpl();
            action.Init(dict);
            return action;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            Name = FIZZJSONParser.GetString(dict, KEY_NAME, ClassName);
            // Avatar is built only when the lookup gives a non-null object; otherwise it keeps its
            // default of null.
            var avatarJson = FIZZJSONParser.GetJSONClass(dict, KEY_AVATAR, ClassName);
            if (avatarJson != null)
            {
                Avatar = ELVONOAvatarInfoImpl.Create(avatarJson);
            }
            UserLimit = FIZZJSONParser.GetString(dict, KEY_USER_LIMIT, ClassName);
            // The integer is cast straight to the enum with no range check, so a value outside 0
            // to 4 gives an unnamed enum value rather than an error.
            RoomSettings = (ELVONORoomPrivacySetting)FIZZJSONParser.GetInt(dict, KEY_ROOM_SETTINGS, ClassName);
            m_updatedProperties = FIZZJSONParser.GetInt(dict, KEY_UPDATED_PROPERTIES, ClassName);
        }

        /// <summary>
        /// Each test is true when its own bit is set, whatever the other bits hold; a mask of 0
        /// makes all five false.
        /// </summary>
        public bool DidUpdateName() { return (m_updatedProperties & PROPERTY_NAME) != 0; }
        public bool DidUpdateAvatar() { return (m_updatedProperties & PROPERTY_AVATAR) != 0; }
        public bool DidUpdatePassword() { return (m_updatedProperties & PROPERTY_PASSWORD) != 0; }
        public bool DidUpdateRoomSettings() { return (m_updatedProperties & PROPERTY_ROOM_SETTINGS) != 0; }
        public bool DidUpdateUserLimit() { return (m_updatedProperties & PROPERTY_USER_LIMIT) != 0; }
    }
}
