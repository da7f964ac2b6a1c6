/*
 * Shows one member of a room: nick, avatar and a role label derived from the member's status and
 * role. SetData resets the cell to a loading state, then takes the profile from the cache or
 * requests it. OnProfilesFetched applies a matching fetched profile, and OnUpdateProfile applies
 * later changes to the shown profile. SetupProfile stores the profile and LoadUI renders it, so
 * every route ends in the same rendering. A press reports the row number and the loaded profile.
 */
using System;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.UI.Core;
using ELVONO.Events;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIGroupMemberCellView : UIComponent
    {
        #region Public Variables

        [SerializeField] private Image backgroundImage;
        [SerializeField] private UIAvatar avatar;
        [SerializeField] private TextWithEmoji nickLabel;
        [SerializeField] private Text roleLabel;
        /// <summary>
        /// Receives rowNumber and the loaded profile; the profile is null if the press comes before
        /// it has loaded.
        /// </summary>
        public Action<int, ELVONOUserProfile> onCellPressed;

        #endregion

        #region Private Varaibles

        private Button cellButton;
        private ELVONOUserInRoom data;
        /// <summary>
        /// Null from Reset until a profile is set; OnUpdateProfile ignores changes while it is
        /// null.
        /// </summary>
        private ELVONOUserProfile userProfile;

        #endregion

        #region Getter - Setter

        public int rowNumber { get; set; }

        #endregion

        #region Unity Methods

        protected override void Awake()
        {
            base.Awake();
            cellButton = GetComponent<Button>();
        }

        private void OnEnable()
        {
            ELVONOEvents.OnProfilesFetched += OnProfilesFetched;
            ELVONOEvents.OnUpdateProfile += OnUpdateProfile;
            
            cellButton.onClick.AddListener(OnCellPressed);
        }
        
        private void OnDisable()
        {
            ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
            ELVONOEvents.OnUpdateProfile -= OnUpdateProfile;
            
            cellButton.onClick.RemoveListener(OnCellPressed);
        }

        #endregion

        #region Public Methods

        public void SetData(ELVONOUserInRoom userModel)
        {
            data = userModel;
            // Reset runs first so a reused cell does not keep showing the previous member while
            // the new profile loads.
            Reset();
            FetchUserProfile();
        }

        #endregion

        #region Private Methods
        
        void FetchUserProfile()
        {
            var profile = FIZZSDKWrapper.GetProfile(data.ProfileId);
            if (profile != null)
            {
                SetupProfile(profile);
            }
            else
            {
                // The result arrives through OnProfilesFetched, which matches it against
                // data.ProfileId.
                FIZZSDKWrapper.FetchUserProfilesRequest(new System.Collections.Generic.List<string> {data.ProfileId});
            }
        }

        void SetupProfile(ELVONOUserProfile profile)
        {
            userProfile = profile;
            LoadUI();
        }

        void LoadUI()
        {
            nickLabel.text = userProfile.Nick;
            avatar.LoadAvatar(userProfile.Avatar);
            roleLabel.text = GetUserRole();
        }
        
        void Reset()
        {
            userProfile = null;
            avatar.Reset();
            nickLabel.text = Registry.localization.GetText("General_Loading");
            roleLabel.text = string.Empty;
        }

        /// <summary>
        /// Joined members get Member, Admin or Owner by role, while a listener or any unlisted role
        /// gets no label; invited members and those who sent a join request get Pending; every
        /// other status gets an empty label. For example, a joined super moderator shows the
        /// Role_Owner text, while an invited moderator shows Role_Pending.
        /// </summary>
        String GetUserRole()
        {
            String title = string.Empty;

            if (data.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
            {
                switch (data.UserRole)
                {
                    case ELVONORoomUserRole.RoleRoomListener:
                        title = string.Empty;
                        break;
                    case ELVONORoomUserRole.RoleRoomMember:
                        title = Registry.localization.GetText("Role_Member");
                        break;
                    case ELVONORoomUserRole.RoleRoomModerator:
                        title = Registry.localization.GetText("Role_Admin");
                        break;
                    case ELVONORoomUserRole.RoleRoomSuperModerator:
                        title = Registry.localization.GetText("Role_Owner");
                        break;
                }
            }
            else if(data.UserStatus == ELVONORoomUserStatus.RoomUserStatusInvited || data.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoinRequestSent)
            {
                title = Registry.localization.GetText("Role_Pending");
            }

            return title;
        }

        private void OnCellPressed()
        {
            onCellPressed?.Invoke(rowNumber, userProfile);
        }

        #endregion

        private void OnProfilesFetched(System.Collections.Generic.List<ELVONOUserProfile> profiles)
        {
            foreach (var profile in profiles)
            {
                // Matches against the member's ProfileId, not the loaded profile, since no profile
                // may be loaded yet.
                if (profile.UserId.Equals(data.ProfileId))
                {
                    SetupProfile(profile);
                    break;
                }
            }
        }

        private void OnUpdateProfile(ELVONOUserProfile updatedUserProfile)
        {
            // Compares with the loaded profile's id, so updates that arrive before the first load
            // are skipped.
            if (updatedUserProfile != null && userProfile != null && updatedUserProfile.UserId.Equals(userProfile.UserId))
            {
                SetupProfile(updatedUserProfile);
            }
        }
    }
}
