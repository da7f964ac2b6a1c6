/*
 * Holds the fields every room action shares and fills them in Init from one JSON object. Each
 * subclass overrides Init, calls this one first, then reads its own key from the same object. The
 * static Create methods construct an action and call Init, so the properties stay unset until
 * then. The setters are private, so subclasses can read these values but not change them.
 */
using ELVONO.FIZZJSON;
using ELVONO.Models;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    /// <summary>
    /// Reads the keys every action has; each action class reads its own after these.
    /// </summary>
    internal abstract class ELVONOActionImpl : ELVONOObject, IFIZZAction
    {
        private const string KEY_ROOM_ID = "roomId";
        private const string KEY_USER_ID = "userId";
        private const string KEY_NICK = "nick";
        private const string KEY_UNIX_TIME_STAMP = "unixTimeStamp";
        private const string KEY_IS_SELF_ACTION = "isSelfAction";

        public string RoomId { get; private set; }
        public string UserId { get; private set; }
        public string Nick { get; private set; }
        public long UnixTimeStamp { get; private set; }
        public bool IsSelfAction { get; private set; }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            RoomId = FIZZJSONParser.GetString(dict, KEY_ROOM_ID, ClassName);
            UserId = FIZZJSONParser.GetString(dict, KEY_USER_ID, ClassName);
            Nick = FIZZJSONParser.GetString(dict, KEY_NICK, ClassName);
            // Read as a long, so the stamp is not narrowed to 32 bits.
            UnixTimeStamp = FIZZJSONParser.GetLong(dict, KEY_UNIX_TIME_STAMP, ClassName);
            IsSelfAction = FIZZJSONParser.GetBool(dict, KEY_IS_SELF_ACTION, ClassName);
        }
    }
}
