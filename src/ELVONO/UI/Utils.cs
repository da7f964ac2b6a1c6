using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using ELVONO.Actions;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.UI.Components;
using ELVONO.UI.Core;

namespace ELVONO.UI
{
    /// <summary>
    /// Helpers the chat screens share: resources, rooms seen from the player's side, and the texts of actions and times.
    /// </summary>
    public static class Utils
    {
        public static Sprite LoadSprite(string name)
        {
            return Resources.Load<Sprite>("Sprites/" + name);
        }

        /// <summary>
        /// The component of a prefab under Resources (the caller instantiates its gameObject).
        /// </summary>
        public static T LoadPrefabs<T>(string resourcesPath) where T : Component
        {
            GameObject prefab = Resources.Load<GameObject>(resourcesPath);
            return prefab != null ? prefab.GetComponent<T>() : null;
        }

        /// <summary>
        /// The chat SDK's server for an app and environment: every environment is the server on this machine, on the port
        /// the setting GAME_SERVER_PORT names (7777 by default).
        /// </summary>
        public static string GetServerUrl(string appId, FIZZSDKEnvironment environment)
        {
            return "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "7777");
        }

        public static string GetDownloadDirectoryPath()
        {
            return Path.Combine(Application.persistentDataPath, "ELVONO");
        }

        /// <summary>
        /// The other member of a one-to-one room.
        /// </summary>
        public static string GetOneToOneRoomOtherUserId(this ELVONORoom room)
        {
            return FIZZSDK.GetPrivateChatRoomPartnerUserId(room);
        }

        public static List<ELVONORoom> GetOneToOneRoomsWhereUserIsMember()
        {
            return FIZZSDKWrapper.GetRooms(ELVONORoomType.RoomTypePrivateRoom);
        }

        public static List<ELVONORoom> GetOneToOneRoomWithFriends()
        {
            return GetOneToOneRoomsWhereUserIsMember().FindAll(room => IsWithFriend(room));
        }

        public static List<ELVONORoom> GetOneToOneRoomWithOthers()
        {
            return GetOneToOneRoomsWhereUserIsMember().FindAll(room => !IsWithFriend(room));
        }

        static bool IsWithFriend(ELVONORoom room)
        {
            return FIZZSDKWrapper.IsUserInRelationshipList(room.GetOneToOneRoomOtherUserId(), ELVONORelationshipListType.RelationshipListTypeFriends);
        }

        /// <summary>
        /// The player's standing in a room found by a search: his status if he knows the room, else none.
        /// </summary>
        public static ELVONORoomUserStatus GetUserStatusForSearchedRoom(ELVONOSearchedRoom searchedRoom)
        {
            ELVONORoom room = FIZZSDKWrapper.GetRoom(searchedRoom.RoomId);
            return room != null ? room.UserStatus : ELVONORoomUserStatus.RoomUserStatusNone;
        }

        /// <summary>
        /// A colour of its own for each user's nick, the same on every device.
        /// </summary>
        public static Color GetUserNickColor(string userId)
        {
            int hash = 17;
            foreach (char c in userId ?? string.Empty)
            {
                hash = unchecked(hash * 31 + c);
            }

            return new Color(0.3f + (hash & 0xFF) / 510f, 0.3f + ((hash >> 8) & 0xFF) / 510f, 0.3f + ((hash >> 16) & 0xFF) / 510f);
        }

        /// <summary>
        /// The line a room list shows for the room's latest action.
        /// </summary>
        public static string GetActionToString(IFIZZAction action)
        {
            if (action is IFIZZChatMessageAction)
            {
                return ((IFIZZChatMessageAction)action).Message;
            }

            string key = action is IFIZZStickerAction ? "Action_Sticker"
                : action is IFIZZJoinRoomAction ? "Action_Joined"
                : action is IFIZZLeaveRoomAction ? "Action_Left"
                : action is IFIZZKickUserAction ? "Action_Kicked"
                : action is IFIZZRoomSettingsAction ? "Action_SettingsUpdated"
                : null;
            return key != null ? string.Format(Registry.localization.GetText(key), action.Nick) : string.Empty;
        }

        /// <summary>
        /// A time in milliseconds since 1970 as the hour when it is today, else as the day.
        /// </summary>
        public static string GetFormattedTimeForUnixTimeStamp(long unixTimeStamp)
        {
            DateTime time = DateTimeOffset.FromUnixTimeMilliseconds(unixTimeStamp).LocalDateTime;
            return time.Date == DateTime.Now.Date
                ? time.ToString("HH:mm", CultureInfo.InvariantCulture)
                : time.ToString("dd/MM/yy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The text with each emoji replaced by two spaces (the room its image takes), and each emoji with the index of the first.
        /// </summary>
        public static List<UIEmojiHelper.PosStringTuple> SanitizeText(string input, ref string output)
        {
            var emojis = new List<UIEmojiHelper.PosStringTuple>();
            var text = new StringBuilder();
            TextElementEnumerator elements = StringInfo.GetTextElementEnumerator(input ?? string.Empty);
            while (elements.MoveNext())
            {
                string element = elements.GetTextElement();
                int codePoint = char.ConvertToUtf32(element, 0);
                if (codePoint >= 0x1F000 || (codePoint >= 0x2600 && codePoint <= 0x27BF))
                {
                    emojis.Add(new UIEmojiHelper.PosStringTuple(text.Length, element));
                    text.Append("  ");
                }
                else
                {
                    text.Append(element);
                }
            }

            output = text.ToString();
            return emojis;
        }
    }
}
