/*
 * Shows one selectable user row with an avatar, a nickname and a check mark. Tapping it reports
 * its rowNumber through onSelected and flips the local mark, while SetData lets the owner reset
 * the mark when the row is reused.
 */
using ELVONO.UI.Core;
using ELVONO.Models;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace ELVONO.UI.Components
{
    public class UISearchUserCellView : UIComponent
    {
        public int rowNumber { get; set; }

        [SerializeField] private Image backgroundImage;
        [SerializeField] private UIAvatar avatar;
        [SerializeField] private TextWithEmoji titleLabel;
        [SerializeField] private Image markImage;

        public Action<int> onSelected;

        private ELVONOUserProfile _userProfile;

        private Button _button;
        private bool _isSelected;

        protected override void Awake()
        {
            base.Awake();

            Initialize();
        }

        private void OnEnable()
        {
            _button.onClick.AddListener(OnCellPressed);
        }

        private void OnDisable()
        {
            _button.onClick.RemoveListener(OnCellPressed);
        }

        /// <summary>
        /// userModel must be non-null. isSelected comes from the caller, so a reused row shows the
        /// owner's selection rather than its own earlier toggle.
        /// </summary>
        public void SetData(SearchedUserModel userModel, bool isSelected)
        {
            _userProfile = userModel.UserProfile;
            _isSelected = isSelected;

            UpdateMark();
            LoadUI();
        }

        private void Initialize()
        {
            // Requires a Button on this same GameObject. Awake runs before OnEnable, so the
            // listener added in OnEnable finds it set.
            _button = this.GetComponent<Button>();
        }

        private void LoadUI()
        {
            avatar.LoadAvatar(_userProfile.Avatar, true);
            titleLabel.text = _userProfile.Nick;
        }

        private void OnCellPressed()
        {
            // onSelected is optional, and it receives the row before the local mark flips.
            if (onSelected != null)
            {
                onSelected(rowNumber);
            }
            _isSelected = !_isSelected;
            UpdateMark();
        }

        private void UpdateMark()
        {
            markImage.gameObject.SetActive(_isSelected);
        }
    }
}
