/*
 * Parses and serializes pending join-request info. Create runs Init on a new object. Init calls
 * the base first, then reads the room id, the pending flag and the user id from fixed keys. ToJson
 * starts from the base's object and adds the same three keys, so its output uses the names Init
 * reads. The flag is wrapped in JSONData, while the two id strings are passed directly.
 */
using ELVONO.Models;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOPendingJoinRoomRequestInfoImpl : ELVONOPendingJoinRoomRequestInfo
    {
        private const string KEY_ROOM_ID = "roomId";
        private const string KEY_IS_REQUEST_PENDING = "isRequestPending";
        private const string KEY_USER_ID = "userId";

        private ELVONOPendingJoinRoomRequestInfoImpl()
        {
        }

        public static ELVONOPendingJoinRoomRequestInfoImpl Create(JSONClass dict)
        {
            var result = new ELVONOPendingJoinRoomRequestInfoImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            
            RoomId = FIZZJSONParser.GetString(dict, KEY_ROOM_ID, ClassName);
            IsRequestPending = FIZZJSONParser.GetBool(dict, KEY_IS_REQUEST_PENDING, ClassName);
            UserId = FIZZJSONParser.GetString(dict, KEY_USER_ID, ClassName);
        }

        public override JSONClass ToJson()
        {
            var jsonClass = base.ToJson();

            jsonClass.Add(KEY_ROOM_ID, RoomId);
            jsonClass.Add(KEY_IS_REQUEST_PENDING, new JSONData(IsRequestPending));
            jsonClass.Add(KEY_USER_ID, UserId);

            return jsonClass;
        }
    }
}
