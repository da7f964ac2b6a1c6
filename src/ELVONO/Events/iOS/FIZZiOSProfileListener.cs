using System;
using System.Collections.Generic;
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
    public class FIZZiOSProfileListener
    {
        #region C++ Delegates
        /// <summary>
        /// Every parameter is a string. Structured data such as profiles and avatars arrives as
        /// JSON text and is parsed in the callback.
        /// </summary>
        private delegate void UpdateProfileDelegate(string profile);
        private delegate void ProfilesFetchedDelegate(string profiles);
        private delegate void ProfileNickUpdateDelegate(string nick);
        private delegate void ProfileMoodUpdateDelegate(string mood);
        private delegate void ProfileAvatarUpdateDelegate(string avatar);

        #endregion

        #region C++ Delegate Objects
        private static UpdateProfileDelegate updateProfileDelegate = null;
        private static ProfilesFetchedDelegate profileFetchedDelegate = null;
        private static ProfileNickUpdateDelegate profileNickUpdateDelegate = null;
        private static ProfileAvatarUpdateDelegate profileAvatarUpdateDelegate = null;
        private static ProfileMoodUpdateDelegate profileMoodUpdateDelegate = null;
        #endregion

        #region DLL Imports
        /// <summary>
        /// These are linked from the app binary ("__Internal") and must exist in the native plugin,
        /// or the iOS build fails to link.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void _RegisterUpdateProfileCallback(UpdateProfileDelegate callback);
        [DllImport("__Internal")]
        private static extern void _RegisterProfilesFetchedCallback(ProfilesFetchedDelegate callback);
        [DllImport("__Internal")]
        private static extern void _RegisterProfileNickUpdateCallback(ProfileNickUpdateDelegate callback);
        [DllImport("__Internal")]
        private static extern void _RegisterProfileMoodUpdateCallback(ProfileMoodUpdateDelegate callback);
        [DllImport("__Internal")]
        private static extern void _RegisterProfileAvatarUpdateCallback(ProfileAvatarUpdateDelegate callback);
        #endregion

        public FIZZiOSProfileListener()
        { }
		
		/// <summary>
		/// Registers the callbacks from iOS on the Unity Thread
		/// </summary>
		public void RegisterCallbacks()
        {
            // Avatar is registered before mood here. Each registration targets its own native
            // slot, so the order only affects which calls happen first.
            _RegisterUpdateProfileCallback(UpdateProfile);
            _RegisterProfilesFetchedCallback(ProfilesFetched);
            _RegisterProfileNickUpdateCallback(ProfileNickUpdate);
            _RegisterProfileAvatarUpdateCallback(ProfileAvatarUpdate);
            _RegisterProfileMoodUpdateCallback(ProfileMoodUpdate);
        }

		/// <summary>
		/// Called when a profile updates itself.
		/// </summary>
		/// <param name="profile">Profile.</param>
		[MonoPInvokeCallback (typeof (UpdateProfileDelegate))]
		protected static void UpdateProfile(string profile)
		{
			// A single profile arrives as one JSON object, unlike ProfilesFetched, which receives
			// an array.
			var jsonClass = FIZZJSONParser.MakeJSONClass(profile);
			ELVONOUserProfile userProfile = ELVONOUserProfileImpl.Create(jsonClass);
			ELVONOEventManager.OnUpdateProfile(userProfile);
		}

		/// <summary>
		/// Called when 1 or more profiles fetch has been completed.
		/// </summary>
		/// <param name="profiles">Profiles.</param>
		[MonoPInvokeCallback (typeof (ProfilesFetchedDelegate))]
		protected static void ProfilesFetched(string profiles)
		{
			// The payload is a JSON array of profile objects. For example, a two-element array
			// yields a list of two profiles, in array order.
			var jsonClasses = FIZZJSONParser.MakeJSONArray(profiles);
			List<ELVONOUserProfile> profileList = new List<ELVONOUserProfile> ();
			// A null parse result or an empty array leaves the list empty but still non-null, and
			// the event below fires either way. Subscribers therefore always get a list, possibly
			// with zero items.
			if (jsonClasses != null && jsonClasses.Count > 0) {
				// Each element is cast to JSONClass, so an array element that is not a JSON object
				// would fail the cast.
				foreach (JSONClass jsonClass in jsonClasses)
				{
					ELVONOUserProfile profile = ELVONOUserProfileImpl.Create(jsonClass);
					profileList.Add (profile);
				}
			}
			ELVONOEventManager.OnProfilesFetched(profileList);
		}

		/// <summary>
		/// Called when a user nickname is updated.
		/// </summary>
		/// <param name="nick">Nick.</param>
		[MonoPInvokeCallback (typeof (ProfileNickUpdateDelegate))]
		protected static void ProfileNickUpdate(string nick)
		{
			// The nickname is passed through as plain text, not JSON, unlike the profile and
			// avatar callbacks.
			ELVONOEventManager.OnProfileNickUpdate(nick);
		}

		/// <summary>
		/// Called when a user mood is updated.
		/// </summary>
		/// <param name="status">Status.</param>
		[MonoPInvokeCallback (typeof (ProfileMoodUpdateDelegate))]
		protected static void ProfileMoodUpdate(string status)
		{
			// The mood arrives as plain text and is forwarded without parsing.
			ELVONOEventManager.OnProfileMoodUpdate(status);
		}

		/// <summary>
		/// Called when the user avatar has been updated.
		/// </summary>
		/// <param name="avatar">Avatar.</param>
		[MonoPInvokeCallback (typeof (ProfileAvatarUpdateDelegate))]
		protected static void ProfileAvatarUpdate(string avatar)
		{
			// Avatar data is a JSON object, turned into a ELVONOAvatarInfo before dispatch.
			var jsonClass = FIZZJSONParser.MakeJSONClass(avatar);
			ELVONOAvatarInfo info = ELVONOAvatarInfoImpl.Create(jsonClass);
			ELVONOEventManager.OnProfileAvatarUpdate(info);
		}
	}
}
