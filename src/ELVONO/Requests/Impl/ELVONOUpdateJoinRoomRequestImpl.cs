/*
 * Represents a request that changes a user's status in a room. Create runs the private constructor
 * and then Init, which reads the shared request fields through base.Init and then the room id and
 * the integer room status from the JSON dictionary. ToJson adds the same two keys to the base
 * JSON, so serializing uses the same field names that parsing reads.
 */
#pragma warning disable 1591
using UnityEngine;
using UnityEngine.Networking;
using ELVONO.ELVONOEnum;
using FIZZJSON = ELVONO.FIZZJSON;

using ELVONO.Utils;
using ELVONO.Models.Impl;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOUpdateJoinRoomRequestImpl : ELVONORequestImpl, IFIZZUpdateJoinRoomRequest
    {
        private const string KEY_ROOM_ID = "roomId";
        private const string KEY_ROOM_STATUS = "roomStatus";

        /// <summary>
        /// Private so that instances are made only through Create, which runs Init before
        /// returning.
        /// </summary>
        private ELVONOUpdateJoinRoomRequestImpl()
        {
        }

        private string roomId;
        public string RoomId
        {
            get { return roomId; }
        }

        private ELVONORoomUserStatus roomStatus;
        public ELVONO.ELVONOEnum.ELVONORoomUserStatus RoomStatus
        {
            get { return roomStatus; }
        }

        public static ELVONOUpdateJoinRoomRequestImpl Create(FIZZJSON.JSONClass dict)
        {
            ELVONOUpdateJoinRoomRequestImpl instance = new ELVONOUpdateJoinRoomRequestImpl();
            instance.Init(dict);
            return instance;
        }

        protected override void Init(FIZZJSON.JSONClass dict)
        {
            // The base fields are parsed before this type's own keys.
            base.Init(dict);

            this.roomId = FIZZJSONParser.GetString(dict, KEY_ROOM_ID, this.ClassName);
            // The status travels as an integer; a C# enum cast does not check that the number is a
            // defined member.
            this.roomStatus = (ELVONORoomUserStatus)FIZZJSONParser.GetInt(dict, KEY_ROOM_STATUS, this.ClassName);
        }

        public override FIZZJSON.JSONClass ToJson()
        {
            FIZZJSON.JSONClass ret = base.ToJson();

            ret.Add(KEY_ROOM_ID, this.RoomId);
            // Written back as an integer, the same form Init reads.
            ret.Add(KEY_ROOM_STATUS, new FIZZJSON.JSONData((int)RoomStatus));
            return ret;
        }

    }
}
