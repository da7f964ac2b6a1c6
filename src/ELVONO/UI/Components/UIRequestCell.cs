using ELVONO.UI.Core;
using ELVONO.Events;
using ELVONO.Models;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// Pending request row. Types 1 and 3 treat requestId as a user profile id, and type 2 treats
    /// it as a room id. Any other type leaves only the loading title.
    /// </summary>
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
        /// When requestType is 2, profileId carries a room id.
        /// </summary>
        public void SetPendingRequest(string profileId, int requestType)
        {
            requestId = profileId;
            this.requestType = requestType;
            LoadUI();
        }

        #endregion

        #region Private Methods

        void LoadUI()
        {
            ResetUI();
            if (requestType == 1 || requestType == 3)
            {
                LoadFriendRequestUI();
            }
            else if (requestType == 2)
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
            ELVONOUserProfile p = FIZZSDKWrapper.GetProfile(requestId);
            if (p == null)
            {
                FetchProfile(requestId);
            }
            else
            {
                avatar.LoadAvatar(p.Avatar);
                titleLabel.text = p.Nick;
                messageLabel.text = p.UserMood;
            }
        }

        /// <summary>
        /// Reads only the cached room. If the room is missing, nothing is fetched and the title
        /// stays on the loading text.
        /// </summary>
        protected virtual void LoadRoomRequestUI()
        {
            ELVONORoom r = FIZZSDKWrapper.GetRoom(requestId);
            if (r != null)
            {
                avatar.LoadAvatar(r.Avatar);
                titleLabel.text = r.Name;
            }
        }

        void FetchProfile(string profileId)
        {
            FIZZSDKWrapper.FetchUserProfilesRequest(new System.Collections.Generic.List<string>{profileId});
        }

        #endregion

        #region SDK Callbacks

        /// <summary>
        /// Room requests ignore profile batches. Each profile goes through the same per-id check as
        /// a single update.
        /// </summary>
        void OnProfilesFetched(System.Collections.Generic.List<ELVONOUserProfile> profiles)
        {
            if (requestType == 1 || requestType == 3)
            {
                foreach (var p in profiles)
                {
                    OnUpdateProfile(p);
                }
            }
        }

        void OnUpdateProfile(ELVONOUserProfile userprofile)
        {
            if (requestType == 1 || requestType == 3)
            {
                // On a match the row reloads from the SDK cache rather than from the passed
                // profile.
                if (userprofile.UserId == requestId)
                {
                    LoadFriendRequestUI();
                }
            }
        }
        
        #endregion
    }
}
