/*
 * Builds an IFIZZCreateRoomRequest from its JSON: Create runs Init, which reads the inherited part
 * first and then the room id from "roomId".
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOCreateRoomRequestImpl : ELVONORequestImpl, IFIZZCreateRoomRequest
    {
        private const string KEY_ROOM_ID = "roomId";

        /// <summary>
        /// The setter is private, so RoomId changes only when Init reads the dictionary.
        /// </summary>
        public string RoomId { get; private set; }

        public static ELVONOCreateRoomRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOCreateRoomRequestImpl();
            request.Init(dict);
            return request;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            RoomId = FIZZJSONParser.GetString(dict, KEY_ROOM_ID, ClassName);
        }
    }
}
