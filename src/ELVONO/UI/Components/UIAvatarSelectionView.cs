/*
 * Lists the app's avatars as cells cloned from a hidden template and marks the one whose URL
 * matches the current avatar. A separate selected choice then follows the cells the user taps.
 * Done reports the selection and then the avatar the picker was opened with, while close reports
 * only the opening avatar. Cells are destroyed and the button listeners removed when the view
 * hides, so each ShowAvatarSelection rebuilds the list from scratch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ELVONO.Models;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// The avatar picker: the app's avatars, made from the cell template. A tap selects one (avatarSelectedEvent),
    /// done takes it (avatarUpdatedEvent), and closing tells avatarUIClosedEvent with the avatar it opened with.
    /// </summary>
    public class UIAvatarSelectionView : UITransitableComponent
    {
        [System.Serializable]
        public class AvatarEvent : UnityEvent<ELVONOAvatarInfo> { }

        [SerializeField] private UIAvatarSelectionCellView cellTemplate;
        [SerializeField] private Button doneButton;
        [SerializeField] private Button closeButton;

        public AvatarEvent avatarSelectedEvent = new AvatarEvent();
        public AvatarEvent avatarUpdatedEvent = new AvatarEvent();
        public AvatarEvent avatarUIClosedEvent = new AvatarEvent();

        private readonly List<UIAvatarSelectionCellView> _cells = new List<UIAvatarSelectionCellView>();
        /// <summary>
        /// _current stays as given when the picker opens, and _selected starts equal to it and then
        /// follows taps, so done without a tap reports the opening avatar.
        /// </summary>
        private ELVONOAvatarInfo _current;
        private ELVONOAvatarInfo _selected;

        public void ShowAvatarSelection(ELVONOAvatarInfo current)
        {
            _current = current;
            _selected = current;
            Popup();
            // The template stays hidden; each avatar gets its own active clone under the
            // template's parent.
            cellTemplate.gameObject.SetActive(false);
            foreach (ELVONOAvatarInfo avatar in FIZZSDKWrapper.GetAppMeta().Avatars)
            {
                UIAvatarSelectionCellView cell = Instantiate(cellTemplate.gameObject, cellTemplate.transform.parent).GetComponent<UIAvatarSelectionCellView>();
                cell.gameObject.SetActive(true);
                cell.SetAvatar(avatar);
                cell.OnAvatarTappedAction = OnAvatarTapped;
                // Matching is by AvatarUrl, so when current is null no cell starts selected.
                if (current != null && avatar.AvatarUrl == current.AvatarUrl) cell.Select(); else cell.UnSelect();
                _cells.Add(cell);
            }
        }

        public override void OnUIShow()
        {
            base.OnUIShow();
            doneButton.onClick.AddListener(OnDoneButtonPressed);
            closeButton.onClick.AddListener(OnCloseButtonPressed);
        }

        public override void OnUIHide()
        {
            base.OnUIHide();
            doneButton.onClick.RemoveListener(OnDoneButtonPressed);
            closeButton.onClick.RemoveListener(OnCloseButtonPressed);
            // Destroying the cells on hide pairs with building them on show; without it a second
            // show would list each avatar twice.
            foreach (UIAvatarSelectionCellView cell in _cells)
            {
                cell.gameObject.SetActive(false);
                Destroy(cell.gameObject);
            }
            _cells.Clear();
        }

        void OnAvatarTapped(ELVONOAvatarInfo avatar, UIAvatarSelectionCellView tapped)
        {
            _selected = avatar;
            // Every cell is cleared before the tapped one is marked, so at most one cell stays
            // marked.
            _cells.ForEach(cell => cell.UnSelect());
            tapped.Select();
            avatarSelectedEvent.Invoke(avatar);
        }

        void OnDoneButtonPressed()
        {
            Hide(null);
            // On every done, the updated event fires first and is then followed by the closed
            // event carrying the opening avatar.
            avatarUpdatedEvent.Invoke(_selected);
            avatarUIClosedEvent.Invoke(_current);
        }

        void OnCloseButtonPressed()
        {
            Hide(null);
            avatarUIClosedEvent.Invoke(_current);
        }
    }
}
