/*
 * Shows one pending request with an avatar, title and message, where requestType decides what
 * requestId names. For friend requests and specific-room requests the id is a user id, and the
 * cell shows that profile, fetching it when it is not cached. For room requests it is a room id,
 * and the cell shows the cached room's avatar and name. While enabled, fetched or updated profiles
 * that match the id reload the cell.
 */
using ELVONO.UI.Core;
using ELVONO.Events;
using ELVONO.Models;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIRequestCell : UIComponent
    {
        #region Public Varaibles

        [SerializeField] protected Image backgroundImage;
        [SerializeField] protected UIAvatar avatar;
        [SerializeField] protected TextWithEmoji titleLabel;
        [SerializeField] protected TextWithEmoji messageLabel;

        #endregion

        #region Protected Varaibles

        protected string requestId;
        /// <summary>
        /// Compared against the TYPE_ constants of UIRequestsView; any other value leaves the cell
        /// in its reset state.
        /// </summary>
        protected int requestType;

        #endregion

        #region Unity Methods

        private void OnEnable()
        {
            ELVONOEvents.OnProfilesFetched += OnProfilesFetched;
            ELVONOEvents.OnUpdateProfile += OnUpdateProfile;
        }

        private void OnDisable()
        {
            ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
            ELVONOEvents.OnUpdateProfile -= OnUpdateProfile;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// When requestType is 2, requestId carries a room id.
        /// </summary>
        public void SetPendingRequest(string requestId, int requestType)
        {
            this.requestId = requestId;
            this.requestType = requestType;
            LoadUI();
        }

        #endregion

        #region Private Methods

        void LoadUI()
        {
            ResetUI();
            // ResetUI runs before either branch, so the loading text remains if the profile or
            // room is not found.
            if (requestType == UIRequestsView.TYPE_FRIEND_REQUESTS || requestType == UIRequestsView.TYPE_SPECIFIC_ROOM_REQUESTS)
            {
                LoadFriendRequestUI();
            }
            else if (requestType == UIRequestsView.TYPE_ROOM_REQUESTS)
            {
                LoadRoomRequestUI();
            }
        }

        void ResetUI()
        {
            titleLabel.text = Registry.localization.GetText("General_Loading");
            messageLabel.text = string.Empty;
            avatar.Reset();
        }

        void LoadFriendRequestUI()
        {
            ELVONOUserProfile profile = FIZZSDKWrapper.GetProfile(requestId);
            if (profile == null)
            {
                FetchProfile(requestId);
            }
            else
            {
                avatar.LoadAvatar(profile.Avatar);
                titleLabel.text = profile.Nick;
                messageLabel.text = profile.UserMood;
            }
        }

        /// <summary>
        /// Virtual so subclasses can render room requests differently; a room missing from the
        /// cache leaves the reset state, and no fetch is requested for it.
        /// </summary>
        protected virtual void LoadRoomRequestUI()
        {
            ELVONORoom room = FIZZSDKWrapper.GetRoom(requestId);
            if (room != null)
            {
                avatar.LoadAvatar(room.Avatar);
                titleLabel.text = room.Name;
            }
        }

        void FetchProfile(string profileId)
        {
            FIZZSDKWrapper.FetchUserProfilesRequest(new System.Collections.Generic.List<string>{profileId});
        }

        #endregion

        #region SDK Callbacks

        void OnProfilesFetched(System.Collections.Generic.List<ELVONOUserProfile> profiles)
        {
            if (requestType == UIRequestsView.TYPE_FRIEND_REQUESTS || requestType == UIRequestsView.TYPE_SPECIFIC_ROOM_REQUESTS)
            {
                foreach (var profile in profiles)
                {
                    // Each profile is forwarded to OnUpdateProfile, which does the type and id
                    // checks.
                    OnUpdateProfile(profile);
                }
            }
        }

        void OnUpdateProfile(ELVONOUserProfile userprofile)
        {
            if (requestType == UIRequestsView.TYPE_FRIEND_REQUESTS || requestType == UIRequestsView.TYPE_SPECIFIC_ROOM_REQUESTS)
            {
                // On a match the cell reloads through LoadFriendRequestUI, which reads the profile
                // via GetProfile rather than using the passed object.
                if (userprofile.UserId == requestId)
                {
                    LoadFriendRequestUI();
                }
            }
        }
        
        #endregion
    }
}
