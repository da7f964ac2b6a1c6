/*
 * Shows one user in a relationship list with their nick, mood and avatar. setProfileId stores the
 * user id, and LoadUI first shows loading text, then fills the cell from the cached profile or
 * requests it. While enabled, the cell applies matching profiles from fetch results and profile
 * updates. A press passes the profile id through OnCellPressed, and UpdateConfiguration lets
 * subclasses apply a style config.
 */
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.UI.Config;
using ELVONO.UI.Core;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIRelationshipCell : UIComponent
    {
        #region Public Variables

        [SerializeField] Image backgroundImage;
        [SerializeField] Text titleLabel;
        [SerializeField] Text moodLabel;
        [SerializeField] UIAvatar avatar;
        /// <summary>
        /// Receives the cell's profile id on press; the id is null before setProfileId.
        /// </summary>
        public Action<string> OnCellPressed;
        #endregion

        #region Private Variables

        private String profileId;
        /// <summary>
        /// Set in Awake so OnEnable can add the click listener to it.
        /// </summary>
        private Button button;
        #endregion

        #region Getter & Setter

        public int rowNumber { get; set; }

        #endregion

        #region Unit Methods

        protected override void Awake()
        {
            base.Awake();

            Initialize();
        }

        private void OnEnable()
        {
            ELVONOEvents.OnUpdateProfile += OnUpdateProfile;
            ELVONOEvents.OnProfilesFetched += OnProfilesFetched;

            button.onClick.AddListener(OnCellPressedEvent);
        }

        private void OnDisable()
        {
            ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
            ELVONOEvents.OnUpdateProfile -= OnUpdateProfile;
            button.onClick.RemoveListener(OnCellPressedEvent);
        }

        #endregion

        #region Private Methods

        void Initialize()
        {
            button = GetComponent<Button>();
        }

        /// <summary>
        /// Styles the background, title and avatar only; the mood label keeps its own style.
        /// </summary>
        public void UpdateConfiguration(UIRelationshipCellConfig config)
        {
            backgroundImage.UpdateConfiguration(config.backgroundConfig);
            titleLabel.UpdateConfiguration(config.nickConfig);
            avatar.UpdateConfiguration(config.avatarConfig);
        }

        public void setProfileId(String userId)
        {
            profileId = userId;
            LoadUI();
        }
        
        void ResetUI()
        {
            titleLabel.text = Registry.localization.GetText("General_Loading");
            moodLabel.text = "...";
        }

        void LoadUI()
        {
            // Loading text is shown first so a reused cell does not keep the previous user's nick
            // and mood while the new profile is looked up.
            ResetUI();
            
            ELVONOUserProfile profile = FIZZSDKWrapper.GetProfile(profileId);
            if (profile != null)
            {
                SetUserProfile(profile);
            }
            else
            {
                FetchUserProfile();
            }
        }

        void FetchUserProfile()
        {
            // An empty id sends no request, so the cell stays in its loading state.
            if (!String.IsNullOrEmpty(profileId))
            {
                FIZZSDKWrapper.FetchUserProfilesRequest(new System.Collections.Generic.List<string> {profileId});
            }
        }

        void SetUserProfile(ELVONOUserProfile profile)

        {
            avatar.LoadAvatar(profile.Avatar);
            titleLabel.text = profile.Nick;
            moodLabel.text = profile.UserMood;
        }

        private void OnCellPressedEvent()
        {
            OnCellPressed?.Invoke(profileId);
        }
     
        #endregion

        #region SDK Callbacks

        private void OnProfilesFetched(System.Collections.Generic.List<ELVONOUserProfile> profiles)
        {
            if (profiles != null)
            {
                // With no id set, no profile can match, so the list is not scanned.
                if (String.IsNullOrEmpty(profileId))
                {
                    return;
                }

                foreach (var profile in profiles)
                {
                    if (profile.UserId.Equals(profileId))
                    {
                        SetUserProfile(profile);
                        break;
                    }
                }
            }
        }

        private void OnUpdateProfile(ELVONOUserProfile userProfile)
        {
            // Updates for other users are ignored.
            if (userProfile.UserId.Equals(profileId))
            {
               SetUserProfile(userProfile);
            }
        }

        #endregion
    }
}
