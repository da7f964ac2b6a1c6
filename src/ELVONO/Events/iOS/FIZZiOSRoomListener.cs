/*
 * Receives room and join-request events from the native iOS layer as JSON strings, turns them into
 * ELVONORoom or pending-request models, and hands them to ELVONOEventManager. RegisterCallbacks
 * passes each static handler to its native registration function, so no event reaches managed code
 * until that call has run. The handlers share no state. Each one parses its argument, builds the
 * model through the matching Impl factory and calls one ELVONOEventManager method. The pending
 * join requests event is the only one that carries a JSON array instead of a single room object.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using AOT;
using ELVONO.FIZZJSON;
using ELVONO.Utils;
using ELVONO.Managers;
using ELVONO.Models;
using ELVONO.Models.Impl;

namespace ELVONO.Events.iOS
{
	/// <summary>
	/// Bridges room and join-request notifications from the native iOS layer into managed code.
	/// Each native event carries JSON text that is parsed into a model and forwarded to
	/// ELVONOEventManager.
	/// </summary>
	public class FIZZiOSRoomListener
	{

        /// <summary>
        /// Each native event has a matching delegate type, a static field of that type and an
        /// extern registration function, and the delegate's single string is the room as JSON text.
        /// </summary>
        private delegate void RoomJoinedDelegate(string room);
        private static RoomJoinedDelegate _RoomJoinedDelegate;
        /// <summary>
        /// The "__Internal" name binds to a function linked into the app binary itself, as iOS
        /// native plugins are, rather than to a separately loaded library.
        /// </summary>
        [DllImport ("__Internal")]
        private static extern void _RegisterRoomJoinedCallback(RoomJoinedDelegate callback);

        private delegate void RoomCreatedDelegate(string room);
        private static RoomCreatedDelegate _RoomCreatedDelegate;
        [DllImport ("__Internal")] 
        private static extern void _RegisterRoomCreatedCallback (RoomCreatedDelegate callback);

        private delegate void MemberListAvailableDelegate(string room);
        private static MemberListAvailableDelegate _MemberListAvailableDelegate;
        [DllImport ("__Internal")] 
        private static extern void _RegisterMemberListAvailableCallback (MemberListAvailableDelegate callback);

        private delegate void RoomActiveDelegate(string room);
        private static RoomActiveDelegate _RoomActiveDelegate;
        [DllImport ("__Internal")] 
        private static extern void _RegisterRoomActiveCallback (RoomActiveDelegate callback);

        private delegate void RoomInviteReceivedDelegate(string room);
        private static RoomInviteReceivedDelegate _RoomInviteReceivedDelegate;
        [DllImport ("__Internal")] 
        private static extern void _RegisterRoomInviteReceivedCallback (RoomInviteReceivedDelegate callback);

        private delegate void RoomDeletedDelegate(string room);
        private static RoomDeletedDelegate _RoomDeletedDelegate;
        [DllImport ("__Internal")] 
        private static extern void _RegisterRoomDeletedCallback (RoomDeletedDelegate callback);

        /// <summary>
        /// Unlike the other delegates, this one receives a JSON array of request objects rather
        /// than one room object.
        /// </summary>
        private delegate void PendingJoinRoomRequestsDelegate(string arrRoomJoinRequest);
        private static PendingJoinRoomRequestsDelegate _PendingJoinRoomRequestsDelegate;
        [DllImport ("__Internal")] 
        private static extern void _RegisterPendingJoinRoomRequestsUpdatedCallback (PendingJoinRoomRequestsDelegate callback);

        private delegate void JoinRequestUpdatedDelegate(string room);
        private static JoinRequestUpdatedDelegate _JoinRequestUpdatedDelegate;
        [DllImport ("__Internal")] 
        private static extern void _RegisterJoinRequestUpdatedCallback (JoinRequestUpdatedDelegate callback);


		/// <summary>
		/// Construction does nothing, and the native side learns of the handlers only through
		/// RegisterCallbacks.
		/// </summary>
		public FIZZiOSRoomListener()
		{
		}

        /// <summary>
        /// Call this once after the native plugin is available, because events fired before it have
        /// no managed handler to reach. Each registration passes a static method, which is the only
        /// kind native code can invoke back into under AOT compilation.
        /// </summary>
        public void RegisterCallbacks()
        {
            _RegisterRoomJoinedCallback (RoomJoined);
            _RegisterRoomCreatedCallback (RoomCreated);
            _RegisterMemberListAvailableCallback (MemberListAvailable);
            _RegisterRoomActiveCallback (RoomActive);
            _RegisterRoomInviteReceivedCallback (RoomInviteReceived);
            _RegisterRoomDeletedCallback (RoomDeleted);
            _RegisterPendingJoinRoomRequestsUpdatedCallback (PendingJoinRoomRequests);
            _RegisterJoinRequestUpdatedCallback (JoinRequestUpdated);
        }

        /// <summary>
        /// MonoPInvokeCallback names the delegate type so the AOT compiler generates a
        /// native-callable entry point for this static method, and every handler in this class
        /// carries the same marking for the same reason.
        /// </summary>
        [MonoPInvokeCallback(typeof(RoomJoinedDelegate))]
        protected static void RoomJoined(string room)
        {
            // The same parse, create and forward steps repeat in each room handler below. Only the
            // ELVONOEventManager method that receives the room changes.
            JSONClass json = FIZZJSONParser.MakeJSONClass(room);
            ELVONORoom FIZZroom = ELVONORoomImpl.Create(json);
            ELVONOEventManager.OnRoomJoined(FIZZroom);
        }
        
        [MonoPInvokeCallback (typeof (RoomCreatedDelegate))]
        protected static void RoomCreated(string room)
        {
            JSONClass json = FIZZJSONParser.MakeJSONClass(room);
            ELVONORoom FIZZroom = ELVONORoomImpl.Create(json);
            ELVONOEventManager.OnRoomCreated(FIZZroom);
        }

        [MonoPInvokeCallback (typeof (MemberListAvailableDelegate))]
        protected static void MemberListAvailable(string room)
        {
            JSONClass json = FIZZJSONParser.MakeJSONClass(room);
            ELVONORoom FIZZroom = ELVONORoomImpl.Create(json);
            ELVONOEventManager.OnMemberListAvailable(FIZZroom);
        }
        [MonoPInvokeCallback (typeof (RoomActiveDelegate))]
        protected static void RoomActive(string room)
        {
            JSONClass json = FIZZJSONParser.MakeJSONClass(room);
            ELVONORoom FIZZroom = ELVONORoomImpl.Create(json);
            ELVONOEventManager.OnRoomActive(FIZZroom);
        }

        [MonoPInvokeCallback (typeof (RoomInviteReceivedDelegate))]
        protected static void RoomInviteReceived(string room)
        {
            JSONClass json = FIZZJSONParser.MakeJSONClass(room);
            ELVONORoom FIZZroom = ELVONORoomImpl.Create(json);
            ELVONOEventManager.OnRoomInviteReceived(FIZZroom);
        }

        [MonoPInvokeCallback (typeof (RoomDeletedDelegate))]
        protected static void RoomDeleted(string room)
        {
            JSONClass json = FIZZJSONParser.MakeJSONClass(room);
            ELVONORoom FIZZroom = ELVONORoomImpl.Create(json);
            ELVONOEventManager.OnRoomDeleted(FIZZroom);
        }

        [MonoPInvokeCallback (typeof (PendingJoinRoomRequestsDelegate))]
        protected static void PendingJoinRoomRequests(string arrPendingJoinRoomRequestInfo)
        {
            // The list is created before parsing so the event is still raised, with whatever
            // entries were found, even when parsing yields nothing.
            List<ELVONOPendingJoinRoomRequestInfo> list = new List<ELVONOPendingJoinRoomRequestInfo>();
            JSONArray json = FIZZJSONParser.MakeJSONArray(arrPendingJoinRoomRequestInfo);
            // A null parse result or an empty array skips the loop, so subscribers receive an
            // empty list rather than null, and "[]" gives a list with Count 0.
            if (json !=null && json.Count != 0)
            {
                // Elements are converted in array order, so an array of three request objects
                // produces a three-entry list in the same order.
                foreach (JSONClass dataJson in json)
                {
                    ELVONOPendingJoinRoomRequestInfo requestInfo = ELVONOPendingJoinRoomRequestInfoImpl.Create(dataJson);
                    list.Add(requestInfo);
                }
            }
            ELVONOEventManager.OnPendingJoinRoomRequestsUpdated (list);
        }

        [MonoPInvokeCallback (typeof (JoinRequestUpdatedDelegate))]
        protected static void JoinRequestUpdated(string room)
        {
            // The argument is a single room object, parsed exactly as in the room handlers above,
            // and the built room goes to OnJoinRequestUpdated.
            JSONClass json = FIZZJSONParser.MakeJSONClass(room);
            ELVONORoom FIZZroom = ELVONORoomImpl.Create(json);
            ELVONOEventManager.OnJoinRequestUpdated (FIZZroom);
        }

    }
}
