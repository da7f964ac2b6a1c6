/*
 * Receives room lifecycle callbacks from Java and, on the main thread, parses each one into a
 * model before calling the matching ELVONOEventManager method. Single room payloads are JSON
 * objects parsed inside the queued action. Pending join requests arrive instead as a JSON array
 * and become a list of ELVONOPendingJoinRoomRequestInfo entries.
 */
namespace ELVONO.Events.Android
{
    using System.Collections.Generic;
    using ELVONO.Bridge.Android;
    using ELVONO.FIZZJSON;
    using ELVONO.Managers;
    using ELVONO.Models;
    using ELVONO.Models.Impl;
    using ELVONO.Utils;

    /// <summary>
    /// Handles room lifecycle callbacks. Every room payload (joined, created, active, invited,
    /// deleted or join request update) is parsed with ELVONORoomImpl, so they share one JSON shape
    /// and differ only in the event raised.
    /// </summary>
    internal class ELVONOAndroidRoomListener : JavaInterfaceProxy
    {
        /// <summary>
        /// Passes the fully qualified name of the Java room listener interface to the proxy base.
        /// </summary>
        internal ELVONOAndroidRoomListener() : base("com.elvono.sdk.platform.unity.listener.ELVONOUnityRoomListener")
        {
        }

        public void onRoomJoined(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var roomJSONObj = FIZZJSONParser.MakeJSONClass(room);
                // The JSON string is kept by the lambda and read only when the executor runs the
                // work.
                var joinedRoom = ELVONORoomImpl.Create(roomJSONObj);

                ELVONOEventManager.OnRoomJoined(joinedRoom);
            });
        }

        public void onRoomCreated(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var roomJSONObj = FIZZJSONParser.MakeJSONClass(room);
                var createdRoom = ELVONORoomImpl.Create(roomJSONObj);

                ELVONOEventManager.OnRoomCreated(createdRoom);
            });
        }

        public void onMemberListAvailable(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var roomJSONObj = FIZZJSONParser.MakeJSONClass(room);
                // The member list callback also delivers a whole room object parsed with
                // ELVONORoomImpl, not a separate member list type.
                var availableRoom = ELVONORoomImpl.Create(roomJSONObj);

                ELVONOEventManager.OnMemberListAvailable(availableRoom);
            });
        }

        public void onRoomActive(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var roomJSONObj = FIZZJSONParser.MakeJSONClass(room);
                var activeRoom = ELVONORoomImpl.Create(roomJSONObj);

                ELVONOEventManager.OnRoomActive(activeRoom);
            });
        }

        public void onRoomInviteReceived(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var roomJSONObj = FIZZJSONParser.MakeJSONClass(room);
                var inviteRoom = ELVONORoomImpl.Create(roomJSONObj);

                ELVONOEventManager.OnRoomInviteReceived(inviteRoom);
            });
        }

        public void onRoomDeleted(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var roomJSONObj = FIZZJSONParser.MakeJSONClass(room);
                // A deleted room still arrives as a full room object, so subscribers get its
                // parsed state along with the deletion.
                var deleteRoom = ELVONORoomImpl.Create(roomJSONObj);

                ELVONOEventManager.OnRoomDeleted(deleteRoom);
            });
        }

        public void onPendingJoinRoomRequestsUpdated(string arrPendingJoinRoomRequestInfo)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                // If the parser returns null or an empty array, the list stays empty and
                // OnPendingJoinRoomRequestsUpdated is still called, so subscribers get an empty
                // list rather than no event.
                var requestsJsonArray = FIZZJSONParser.MakeJSONArray(arrPendingJoinRoomRequestInfo);
                var list = new List<ELVONOPendingJoinRoomRequestInfo>();

                if (requestsJsonArray != null && requestsJsonArray.Count > 0)
                {
                    // The foreach casts each entry to JSONClass, so entries must be JSON objects.
                    foreach (JSONClass item in requestsJsonArray)
                    {
                        var request = ELVONOPendingJoinRoomRequestInfoImpl.Create(item);

                        list.Add(request);
                    }
                }

                ELVONOEventManager.OnPendingJoinRoomRequestsUpdated(list);
            });
        }

        public void onJoinRequestUpdated(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                // Unlike the pending requests array above, a join request update carries a single
                // room object.
                var roomJSONObj = FIZZJSONParser.MakeJSONClass(room);
                var updatedRoom = ELVONORoomImpl.Create(roomJSONObj);

                ELVONOEventManager.OnJoinRequestUpdated(updatedRoom);
            });
        }
    }
}
