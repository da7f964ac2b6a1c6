using System;
using AOT;
using System.Runtime.InteropServices;

using ELVONO.FIZZJSON;
using ELVONO.Utils;
using ELVONO.Models;
using ELVONO.Models.Impl;

using ELVONO.Managers;

using Object = UnityEngine.Object;

using System.Threading;

namespace ELVONO.Events.iOS
{
    /// <summary>
    /// Class for native SDK to communicate with the UnityPlugin.  All functions in this class are called from native code
    /// </summary>
    public class FIZZiOSConnectionListener
    {
        #region C++ Delegates
        /// <summary>
        /// Each delegate signature must match the function pointer type the native side calls
        /// through. Changing a parameter here without changing the native declaration corrupts the
        /// call.
        /// </summary>
        private delegate void ElvonoConnectedDelegate();
        private delegate void ElvonoDisconnectedDelegate();
        private delegate void ServerActiveDelegate(string serverStatusJson);
        private delegate void ServerSuspensionImminentDelegate(string serverStatusJson);
        private delegate void ServerSuspendedDelegate(string serverStatusJson);
        #endregion

        #region C++ Delegate Objects
        private static ElvonoConnectedDelegate connectedDelegate = null;
        private static ElvonoDisconnectedDelegate disconnectedDelegate = null;
        private static ServerActiveDelegate activeDelegate = null;
        private static ServerSuspensionImminentDelegate suspensionImminentDelegate = null;
        private static ServerSuspendedDelegate suspendedDelegate = null;
        #endregion

        #region DLL Imports
        /// <summary>
        /// "__Internal" resolves these symbols from the app binary itself, because on iOS the
        /// native plugin code is statically linked rather than loaded as a separate library.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void _RegisterElvonoConnectedCallback(ElvonoConnectedDelegate callback);
        [DllImport("__Internal")]
        private static extern void _RegisterElvonoDisconnectedCallback(ElvonoDisconnectedDelegate callback);
        [DllImport("__Internal")]
        private static extern void _RegisterServiceActiveCallback(ServerActiveDelegate callback);
        [DllImport("__Internal")]
        private static extern void _RegisterServiceSuspensionImminentCallback(ServerSuspensionImminentDelegate callback);
        [DllImport("__Internal")]
        private static extern void _RegisterServiceSuspendedCallback(ServerSuspendedDelegate callback);
        #endregion

        public FIZZiOSConnectionListener()
        { }

        /// <summary>
        /// Registers the callbacks from iOS on the Unity Thread
        /// </summary>
        public void RegisterCallbacks()
        {
            // Each call hands native code a function pointer to a static method below. Native code
            // can raise these events only after this method has run.
            _RegisterElvonoConnectedCallback(ElvonoConnected);
            _RegisterElvonoDisconnectedCallback(ElvonoDisconnected);
            _RegisterServiceActiveCallback(ServiceActive);
            _RegisterServiceSuspensionImminentCallback(ServiceSuspensionImminent);
            _RegisterServiceSuspendedCallback(ServiceSuspended);
        }

        /// <summary>
        /// Called when ELVONO has successfully connected
        /// </summary>
        [MonoPInvokeCallback(typeof(ElvonoConnectedDelegate))]
        protected static void ElvonoConnected()
        {
            // Runs on whatever thread native code calls from. Anything ELVONOEventManager does with
            // this event has to be valid on that thread.
            ELVONOEventManager.OnElvonoConnected();
        }

        /// <summary>
        /// Called when ELVONO has successfully disconnected
        /// </summary>
        [MonoPInvokeCallback(typeof(ElvonoDisconnectedDelegate))]
        protected static void ElvonoDisconnected()
        {
            ELVONOEventManager.OnElvonoDisconnected();
        }

        /// <summary>
        /// Called when the service status changes to active
        /// </summary>
        /// <param name="serviceStatusJson"></param>
        [MonoPInvokeCallback(typeof(ServerActiveDelegate))]
        protected static void ServiceActive(string serviceStatusJson)
        {
            // All three status callbacks parse the same JSON shape into a ELVONOStatus. Only the
            // event raised differs, so a payload format change must be handled in all three.
            var jsonClass = FIZZJSONParser.MakeJSONClass(serviceStatusJson);
            ELVONOStatus status = ELVONOStatusImpl.Create(jsonClass);
            ELVONOEventManager.OnServiceActive(status);
        }

        /// <summary>
        /// Called when the service status changes and ELVONO is going to suspended
        /// </summary>
        /// <param name="serviceStatusJson"></param>
        [MonoPInvokeCallback(typeof(ServerSuspensionImminentDelegate))]
        protected static void ServiceSuspensionImminent(string serviceStatusJson)
        {
            // The status model is built before the event fires, so subscribers receive a parsed
            // object, never the raw JSON string.
            var jsonClass = FIZZJSONParser.MakeJSONClass(serviceStatusJson);
            ELVONOStatus status = ELVONOStatusImpl.Create(jsonClass);
            ELVONOEventManager.OnServiceSuspensionImminent(status);
        }

        /// <summary>
        /// Called when the service status changes to suspended
        /// </summary>
        /// <param name="serviceStatusJson"></param>
        [MonoPInvokeCallback(typeof(ServerSuspendedDelegate))]
        protected static void ServiceSuspended(string serviceStatusJson)
		{
			// The native string is marshalled to a managed string before this runs. The parser's
			// behaviour on malformed or empty input decides what status reaches subscribers.
			var jsonClass = FIZZJSONParser.MakeJSONClass(serviceStatusJson);
			ELVONOStatus status = ELVONOStatusImpl.Create(jsonClass);
			ELVONOEventManager.OnServiceSuspended(status);
		}
	}
}
