/*
 * Wraps one nested pending join-room request object. Create calls Init, which parses the base
 * request fields and then, only if the "pendingJoinRoomRequest" object is present, builds the info
 * model from it with ELVONOPendingJoinRoomRequestInfoImpl.Create. Otherwise the property stays
 * null. ToJson reverses this by adding the nested model's own JSON under the same key, or null
 * when there is no model.
 */
#pragma warning disable 1591
using UnityEngine;
using UnityEngine.Networking;
using FIZZJSON = ELVONO.FIZZJSON;

using ELVONO.Utils;
using ELVONO.Models.Impl;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOUpdatePendingJoinRoomRequestImpl : ELVONORequestImpl, IFIZZUpdatePendingJoinRoomRequest
    {
        private const string KEY_PENDING_JOIN_ROOM_REQUEST = "pendingJoinRoomRequest";

        /// <summary>
        /// Private so that construction goes through Create, which always runs Init.
        /// </summary>
        private ELVONOUpdatePendingJoinRoomRequestImpl()
        {
        }

        private ELVONO.Models.ELVONOPendingJoinRoomRequestInfo pendingJoinRoomRequest;
        public ELVONO.Models.ELVONOPendingJoinRoomRequestInfo PendingJoinRoomRequest
        {
            get { return pendingJoinRoomRequest; }
        }

        public static ELVONOUpdatePendingJoinRoomRequestImpl Create(FIZZJSON.JSONClass dict)
        {
            ELVONOUpdatePendingJoinRoomRequestImpl instance = new ELVONOUpdatePendingJoinRoomRequestImpl();
            instance.Init(dict);
            return instance;
        }

        protected override void Init(FIZZJSON.JSONClass dict)
        {
            base.Init(dict);

            FIZZJSON.JSONClass pendingJoinRoomRequestNode = FIZZJSONParser.GetJSONClass(dict, KEY_PENDING_JOIN_ROOM_REQUEST, this.ClassName);
            // When the key is absent this block is skipped, so PendingJoinRoomRequest stays null,
            // and both callers of the property must allow for that.
            if (pendingJoinRoomRequestNode != null)
            {
                pendingJoinRoomRequest = ELVONOPendingJoinRoomRequestInfoImpl.Create(pendingJoinRoomRequestNode);
            }
        }

        public override FIZZJSON.JSONClass ToJson()
        {
            FIZZJSON.JSONClass ret = base.ToJson();

            // The null branch matches the case Init leaves when the nested object was missing.
            ret.Add(KEY_PENDING_JOIN_ROOM_REQUEST, this.PendingJoinRoomRequest != null ? this.PendingJoinRoomRequest.ToJson() : null);

            return ret;
        }
    }
}
