/*
 * One selectable cell that shows an avatar thumbnail and reports taps through
 * OnAvatarTappedAction. The handler receives the cell and can then call Select or UnSelect, which
 * recolor the image returned by the avatar's GetBorderImage.
 */
using System;
using ELVONO.Models;
using ELVONO.UI.Config;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIAvatarSelectionCellView : UIComponent
    {
        [SerializeField] protected UIAvatar avatar;

        /// <summary>
        /// Receives the cell's avatar info and the cell itself when its Button is clicked.
        /// </summary>
        public Action<ELVONOAvatarInfo, UIAvatarSelectionCellView> OnAvatarTappedAction;

        private ELVONOAvatarInfo avatarInfo;

        /// <summary>
        /// Channels are divided by 256, so 250 gives about 0.977 and 242 about 0.945.
        /// </summary>
        Color selectedColor = new Color(250f / 256, 45f / 256, 101f / 256);
        Color unSelectedColor = new Color(242f / 256, 242f / 256, 242f / 256);

        public void SetAvatar(ELVONOAvatarInfo avatarInfo)
        {
            this.avatarInfo = avatarInfo;
            LoadUI();
        }

        private void OnEnable()
        {
            // The listener is added here and removed in OnDisable, so repeated enable and disable
            // cycles do not stack duplicate listeners.
            GetComponent<Button>().onClick.AddListener(OnAvatarClickEvent);
        }

        private void OnDisable()
        { 
            GetComponent<Button>().onClick.RemoveListener(OnAvatarClickEvent);
        }

        private void LoadUI()
        {
            // Cells always ask for the thumbnail URL.
            avatar.LoadAvatar(avatarInfo, true);
        }

        public void OnAvatarClickEvent()
        {
            if (OnAvatarTappedAction != null)
            {
                OnAvatarTappedAction(avatarInfo, this);
            }
        }

        public void UpdateConfiguration(UIAvatarSelectionCellViewConfig config)
        {
            avatar.UpdateConfiguration(config.avatarConfig);
        }

        public void Select()
        {
            // Recolors the image that GetBorderImage returns.
            avatar.GetBorderImage().color = selectedColor;
        }

        public void UnSelect()
        {
            avatar.GetBorderImage().color = unSelectedColor;
        }

        public void ApplySelectedConfiguration()
        {

        }

        public void ApplyUnselectedConfiguration()
        {

        }

    }
}
