/*
 * Shows the chat of the first room of the default room type that FIZZSDKWrapper.GetRooms returns,
 * under a title, with a close button and a settings button. Button listeners are added in
 * OnUIEnable and removed in OnUIDisable. Showing or refreshing loads the view, and hiding resets
 * the chat view and purges the room it last showed.
 */
using ELVONO.Models;
using ELVONO.UI.Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIChatWindow : UITransitableComponent
    {
        [SerializeField]
        private Text titleLabel;
        [SerializeField]
        private UIChatView chatView;
        [SerializeField]
        private Button closeButton;
        [SerializeField]
        private Button settingsButton;

        /// <summary>
        /// Set by LoadView from the first default room. It stays null until a room is found, and
        /// until then PurgeRoomHistory does nothing. A later load that finds no room keeps the
        /// previous value.
        /// </summary>
        private ELVONORoom defaultRoom;

        public Button CloseButton
        {
            get { return closeButton; }
        }

        public Button SettingsButton
        {
            get { return settingsButton; }
        }

        #region UICompoenet functions

        protected override void Awake()
        {
            base.Awake();

            Initialize();
        }

        public override void OnUIEnable()
        {
            base.OnUIEnable();

            closeButton.onClick.AddListener(CloseButtonClickHandler);
            settingsButton.onClick.AddListener(SettingsButtonClickHandler);
        }

        public override void OnUIDisable()
        {
            base.OnUIDisable();

            closeButton.onClick.RemoveListener(CloseButtonClickHandler);
            settingsButton.onClick.RemoveListener(SettingsButtonClickHandler);
        }

        public override void OnUIShow()
        {
            base.OnUIShow();

            LoadView();
        }

        public override void OnUIHide()
        {
            base.OnUIHide();
            // The view is reset before the room is purged. The room reference is kept, so a hide
            // right after another hide purges the same room again.
            chatView.Reset();
            PurgeRoomHistory();
        }

        public override void OnUIRefresh()
        {
            base.OnUIRefresh();

            LoadView();
        }

        public override void OnUITransitionComplete()
        {
            base.OnUITransitionComplete();
        }

        #endregion

        #region Private Core functions

        private void Initialize()
        {
        }

        /// <summary>
        /// Takes index 0 of the default rooms. With an empty list, the title and the chat view keep
        /// whatever they showed before.
        /// </summary>
        private void LoadView()
        {
            List<ELVONORoom> rooms = FIZZSDKWrapper.GetRooms(ELVONOEnum.ELVONORoomType.RoomTypeDefault);
            if (rooms.Count > 0)
            {
                defaultRoom = rooms[0];

                titleLabel.text = defaultRoom.Name;
                // Both flags are set before SetData, so they are already in place when the room is
                // handed to the chat view.
                chatView.EnableActionMessages = false;
                chatView.EnableFetchHistory = false;
                chatView.SetData(defaultRoom);
            }
        }

        private void PurgeRoomHistory()
        {
            if (defaultRoom != null)
            {
                defaultRoom.Purge();
            }
        }

        #endregion

        #region Private Event Handler functions

        private void CloseButtonClickHandler()
        {
            if (FIZZUISDK.Instance != null)
            {
                FIZZUISDK.Instance.Close();
            }
            // Runs whether or not the SDK instance exists, so the main menu is told even when
            // there was nothing to close.
            MainMenu.Instance.RaiseChat();
        }

        private void SettingsButtonClickHandler()
        {
            if (FIZZUISDK.Instance.UserSettingsView != null)
            {
                // Slides in with direction right over 0.25 seconds and is pushed onto the router
                // history. Nothing happens if no settings view is set.
                UITransitionSlideIn.Config config = 
                    new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
                FIZZUISDK.Instance.UserSettingsView.Show(RouterHistoryMode.pushState, config);
            }
        }

        #endregion
    }
}
