/*
 * Turns profile callbacks from Java into ELVONOEvents invocations queued on the main thread. A
 * single profile and avatar info arrive as JSON objects and are parsed inside the queued action. A
 * fetched profile list arrives as a JSON array. Nick and mood changes pass their strings through
 * untouched.
 */
namespace ELVONO.Events.Android
{
    using System.Collections.Generic;
    using ELVONO.Bridge.Android;
    using ELVONO.FIZZJSON;
    using ELVONO.Models;
    using ELVONO.Models.Impl;
    using ELVONO.Utils;

    /// <summary>
    /// Unlike the other listeners, this one raises ELVONOEvents directly rather than going through
    /// ELVONOEventManager.
    /// </summary>
    internal class ELVONOAndroidProfileListener : JavaInterfaceProxy
    {
        internal ELVONOAndroidProfileListener() : base("com.elvono.sdk.platform.unity.listener.ELVONOUnityProfileListener")
        {
        }

        public void onUpdateProfile(string profiles)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var profileJSONObj = FIZZJSONParser.MakeJSONClass(profiles);
                var profile = ELVONOUserProfileImpl.Create(profileJSONObj);

                ELVONOEvents.OnUpdateProfile.Invoke(profile);
            });
        }

        public void onProfilesFetched(string profiles)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                // If the array fails to parse or is empty, result stays empty and
                // OnProfilesFetched is still raised, so subscribers always get a non-null list
                // rather than no event.
                var profilesJsonArray = FIZZJSONParser.MakeJSONArray(profiles);
                var result = new List<ELVONOUserProfile>();

                if (profilesJsonArray != null && profilesJsonArray.Count > 0)
                {
                    // The foreach casts each array entry to JSONClass, so every entry must be a
                    // JSON object.
                    foreach (JSONClass item in profilesJsonArray)
                    {
                        var profile = ELVONOUserProfileImpl.Create(item);

                        result.Add(profile);
                    }
                }

                ELVONOEvents.OnProfilesFetched.Invoke(result);
            });
        }

        public void onProfileNickUpdate(string nick)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                // The nick string is forwarded as received, with no JSON parsing; the mood handler
                // below works the same way.
                ELVONOEvents.OnProfileNickUpdate.Invoke(nick);
            });
        }

        public void onProfileMoodUpdate(string status)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOEvents.OnProfileMoodUpdate.Invoke(status);
            });
        }

        public void onProfileAvatarUpdate(string avatar)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                // The avatar payload is parsed into ELVONOAvatarInfoImpl, not into a full profile
                // model.
                var avatarJSONObj = FIZZJSONParser.MakeJSONClass(avatar);
                var avatarInfo = ELVONOAvatarInfoImpl.Create(avatarJSONObj);

                ELVONOEvents.OnProfileAvatarUpdate.Invoke(avatarInfo);
            });
        }
    }
}
