/*
 * Concrete room: Init fills the stored properties from a JSON object, and ToJson writes them back
 * together with the member list. Members, actions, the latest action and the unread flag are not
 * fields. Each getter asks ELVONOBridgeManager for the entry under RoomId at the moment it is
 * read, so these values reflect that store rather than the JSON this object came from. Create runs
 * Init at once, so RoomId is set before outside code can use these getters.
 */
using System.Collections.Generic;
using ELVONO.Actions;
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Managers;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    /// <summary>
    /// Room parsed from JSON; member and action data come from ELVONOBridgeManager keyed by RoomId.
    /// </summary>
    internal class ELVONORoomImpl : ELVONORoom
    {
        /// <summary>
        /// Each read is a new call into the manager. Because the result depends on RoomId, these
        /// getters return the store's data for whichever id Init parsed.
        /// </summary>
        public override List<ELVONOUserInRoom> MembersList { get { return ELVONOBridgeManager.GetMemberList(RoomId); } }
        public override List<IFIZZAction> ActionList { get { return ELVONOBridgeManager.GetActionsList(RoomId); } }
        public override IFIZZAction LatestAction { get { return ELVONOBridgeManager.GetLatestAction(RoomId); } }
        public override bool IsUnreadActionsExist { get { return ELVONOBridgeManager.IsUnreadActionsExist(RoomId); } }

        /// <summary>
        /// Clears the manager's data for this RoomId; the properties already parsed into this
        /// object keep their values.
        /// </summary>
        public override void Purge()
        {
            ELVONOBridgeManager.Purge(RoomId);
        }

        /// <summary>
        /// JSON key names for the room object.
        /// </summary>
        private const string KEY_NAME = "name";
        private const string KEY_ROOM_ID = "roomId";
        private const string KEY_AVATAR = "avatar";
        private const string KEY_OWNER_ID = "ownerId";
        private const string KEY_USER_LIMIT = "userLimit";
        private const string KEY_IS_MUTE = "isMute";
        private const string KEY_IS_DELETED = "isDeleted";
        private const string KEY_IS_ENABLED = "isEnabled";
        private const string KEY_USER_ROLE = "userRole";
        private const string KEY_TYPE = "type";
        private const string KEY_USER_STATUS = "userStatus";
        private const string KEY_ROOM_SETTINGS = "roomSettings";
        private const string KEY_INVITED_BY = "invitedBy";
        private const string KEY_ACTION_LIST = "actionList";
        private const string KEY_MEMBERS_LIST = "membersList";

        private ELVONORoomImpl()
        {
        }

        public static ELVONORoomImpl Create(JSONClass dict)
        {
            var result = new ELVONORoomImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {

            base.Init(dict);

            Name = FIZZJSONParser.GetString(dict, KEY_NAME, ClassName);
            // The RoomId set here is the key used by every manager-backed getter and by Purge.
            RoomId = FIZZJSONParser.GetString(dict, KEY_ROOM_ID, ClassName);
            var avatarJson = FIZZJSONParser.GetJSONClass(dict, KEY_AVATAR, ClassName);
            // Without an avatar object, Avatar stays null; ToJson later writes an empty string for
            // it.
            if (avatarJson != null)
            {
                Avatar = ELVONOAvatarInfoImpl.Create(avatarJson);
            }

            OwnerId = FIZZJSONParser.GetString(dict, KEY_OWNER_ID, ClassName);
            UserLimit = FIZZJSONParser.GetInt(dict, KEY_USER_LIMIT, ClassName);
            IsMute = FIZZJSONParser.GetBool(dict, KEY_IS_MUTE, ClassName);
            IsDeleted = FIZZJSONParser.GetBool(dict, KEY_IS_DELETED, ClassName);
            var invitedByJson = FIZZJSONParser.GetJSONClass(dict, KEY_INVITED_BY, ClassName);
            // In the same way, InvitedBy stays null without an invitedBy object; when one is
            // present, its nested JSON goes through ELVONOInvitedByUserImpl.Create.
            if (invitedByJson != null)
            {
                InvitedBy = ELVONOInvitedByUserImpl.Create(invitedByJson);
            }
            IsEnabled = FIZZJSONParser.GetBool(dict, KEY_IS_ENABLED, ClassName);

            // These four integers are cast directly to their enums; a number with no named member
            // still yields a value of the enum type.
            UserRole = (ELVONORoomUserRole)FIZZJSONParser.GetInt(dict, KEY_USER_ROLE, ClassName);
            Type = (ELVONORoomType)FIZZJSONParser.GetInt(dict, KEY_TYPE, ClassName);
            UserStatus = (ELVONORoomUserStatus)FIZZJSONParser.GetInt(dict, KEY_USER_STATUS, ClassName);
            RoomSettings = (ELVONORoomPrivacySetting)FIZZJSONParser.GetInt(dict, KEY_ROOM_SETTINGS, ClassName);
        }

        public override JSONClass ToJson()
        {
            var jsonClass = base.ToJson();

            jsonClass.Add(KEY_NAME, Name);
            jsonClass.Add(KEY_ROOM_ID, RoomId);
            // A null Avatar, or a null InvitedBy below, is written as an empty string in place of
            // an object.
            jsonClass.Add(KEY_AVATAR, Avatar != null ? Avatar.ToJson() : string.Empty);
            jsonClass.Add(KEY_OWNER_ID, OwnerId);
            jsonClass.Add(KEY_USER_LIMIT, new JSONData(UserLimit));
            jsonClass.Add(KEY_IS_MUTE, new JSONData(IsMute));
            jsonClass.Add(KEY_IS_DELETED, new JSONData(IsDeleted));
            jsonClass.Add(KEY_IS_ENABLED, new JSONData(IsEnabled));
            jsonClass.Add(KEY_USER_ROLE, new JSONData((int)UserRole));
            jsonClass.Add(KEY_TYPE, new JSONData((int)Type));
            jsonClass.Add(KEY_USER_STATUS, new JSONData((int)UserStatus));
            jsonClass.Add(KEY_ROOM_SETTINGS, new JSONData((int)RoomSettings));
            jsonClass.Add(KEY_INVITED_BY, InvitedBy != null ? InvitedBy.ToJson() : string.Empty);

            // Members are written under membersList; MembersList itself always comes from the manager.
            var users = new JSONArray();
            // MembersList is read from the manager here and again by the loop; a null result
            // leaves membersList as an empty array.
            if (MembersList != null)
            {
                foreach (var userInRoom in MembersList)
                {
                    users.Add(userInRoom.ToJson());
                }
            }
            jsonClass.Add(KEY_MEMBERS_LIST, users);

            return jsonClass;
        }
    }
}
