/*
 * Shows one candidate member during group creation: their nick and avatar, looked up by user id.
 * SetData stores the id and loads the profile from the cache, or requests it and applies the
 * result when OnProfilesFetched reports a matching profile. The profile lookup also runs on each
 * enable, and a press passes the stored id to onClick.
 */
using System;
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIGroupCreateMemberCellView : UIComponent
    {
        #region Public varaibles

        [SerializeField] private Image backgroundImage;
        [SerializeField] private UIAvatar avatar;
        [SerializeField] private TextWithEmoji nickLabel;
        public Action<string> onClick;
        #endregion

        #region Private Varaibles

        private Button _button;
        private string _userId;

        #endregion

        #region Unity Methods

        protected override void Awake()
        {
            base.Awake();
            // Cached before OnEnable, which adds the click listener to it.
            _button = GetComponent<Button>();
        }

        private void OnEnable()
        {
            ELVONOEvents.OnProfilesFetched += OnProfilesFetched;

            _button.onClick.AddListener(OnCellPressed);

            // Re-runs the lookup whenever the cell is enabled again; before SetData the id is
            // empty and the lookup returns at once.
            FetchUserProfile();
        }

        private void OnDisable()
        {
            ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
            _button.onClick.RemoveListener(OnCellPressed);
        }

        #endregion
        
        
        #region Public Methods

        public void SetData(string userId)
        {
            _userId = userId;
            FetchUserProfile();
        }
        #endregion

        #region Private Methdos

        void FetchUserProfile()
        {
            if (String.IsNullOrEmpty(_userId)){ return;}
            var profile = FIZZSDKWrapper.GetProfile(_userId);
            if (profile != null)
            {
                SetupProfile(profile);
            }
            else
            {
                FIZZSDKWrapper.FetchUserProfilesRequest(new System.Collections.Generic.List<string> {_userId});
            }
        }

        private void OnCellPressed()
        {
            // Passes the stored user id, which is null before SetData has been called.
            onClick?.Invoke(_userId);
        }

        private void SetupProfile(ELVONOUserProfile profile)
        {
            nickLabel.text = profile.Nick;
            avatar.LoadAvatar(profile.Avatar);
        }

        #endregion
        #region SDK callbacks

        void OnProfilesFetched(System.Collections.Generic.List<ELVONOUserProfile> profiles)
        {
            foreach (var profile in profiles)
            {
                // Only the first profile matching _userId is applied.
                if (profile.UserId.Equals(_userId))
                {
                    SetupProfile(profile);
                    break;
                }
            }
        }

        #endregion
    }
}
