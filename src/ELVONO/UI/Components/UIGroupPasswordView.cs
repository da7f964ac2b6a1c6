/*
 * Edits whether a private room requires a password and submits the change. SetData stores only a
 * room id, and each show re-reads the room and sets the toggle from its privacy setting. Done
 * compares the toggle with the stored setting, checks the password where one is required and sends
 * one update request. isButtonPressed blocks repeat taps until the request completes or is
 * abandoned. The view slides out when an event reports a password update or a switch to
 * invite-only.
 */
using UnityEngine;
using UnityEngine.UI;
using ELVONO.Models;
using ELVONO.UI.Core;
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.Repository;
using ELVONO.ELVONOEnum;
using ELVONO.Requests;

namespace ELVONO.UI.Components
{
	public class UIGroupPasswordView : UITransitableComponent
	{
		[SerializeField]
		private Image backgroundImage;
		[SerializeField]
		private Text titleLabel;
		[SerializeField]
		private Button backButton;
		[SerializeField]
		private Button doneButton;
		[SerializeField]
		private UIPasswordView passwordView;

		private ELVONORoom data;
		private string roomId;
		/// <summary>
		/// Set on the first Done tap and cleared on every path that ends without a request, and in
		/// the request's callback.
		/// </summary>
		private bool isButtonPressed;

		#region MonoBehaviour

		protected override void Awake()
		{
			base.Awake();
			Initialize();
		}

		#endregion

		#region UITransitableComponent

		public override void OnUIShow()
		{
			base.OnUIShow();
			// Fetched on each show so that the toggle reflects the latest room settings.
			this.data = FIZZSDKWrapper.GetRoom(roomId);
			LoadUI();
		}

		public override void OnUIEnable()
		{
			base.OnUIEnable();
			backButton.onClick.AddListener(OnBackButtonPressed);
			doneButton.onClick.AddListener(OnDoneButtonPressed);

			ELVONOEvents.OnUpdateRoomPasswordAction += OnUpdateRoomPasswordAction;
			ELVONOEvents.OnUpdateRoomSettingsAction += OnUpdateRoomSettingsAction;
		}

		public override void OnUIDisable()
		{
			base.OnUIDisable();
			backButton.onClick.RemoveListener(OnBackButtonPressed);
			doneButton.onClick.RemoveListener(OnDoneButtonPressed);

			ELVONOEvents.OnUpdateRoomPasswordAction -= OnUpdateRoomPasswordAction;
			ELVONOEvents.OnUpdateRoomSettingsAction -= OnUpdateRoomSettingsAction;
		}

		#endregion

		public void SetData(string roomId)
		{
			this.roomId = roomId;
		}

		private void Initialize()
		{
			titleLabel.text = Registry.localization.GetText("Group_TitlePassword");
		}

		private void LoadUI()
		{
			// A null room, or any privacy setting other than these two, leaves the toggle as it
			// was.
			if(data == null)
				return;
			if (data.RoomSettings == ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly)
			{
				passwordView.IsEnabled = false;
			}
			else if (data.RoomSettings == ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword)
			{
				passwordView.IsEnabled = true;
			}
		}

		ELVONORoomPrivacySetting GetCurrentGroupSettings()
		{
			// Maps the toggle back to one of the two private settings.
			return passwordView.IsEnabled ? ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword 
				: ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly;
		}

		void OnBackButtonPressed()
		{
			UITransitionSlideOut.Config config = new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right);
			Hide(config);
		}

		void OnDoneButtonPressed()
		{
      if(isButtonPressed) {
        return;
      }

      isButtonPressed = true;

      // Check if settings changed & update privacy settings
			bool isValidSettings = false;
			ELVONORoomPrivacySetting currentSetting = GetCurrentGroupSettings();

			// Four cases: a switch to invite-only is sent without a check, and a switch to
			// password needs a valid password. Password kept as password also needs a valid one,
			// and invite-only kept as invite-only just closes.
			if(data.RoomSettings != currentSetting)
			{
				isValidSettings = true;
				if(currentSetting == ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword)
				{
					isValidSettings &= passwordView.IsValid();
				}
			} 
			else if (currentSetting == ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword)
			{
				isValidSettings |= passwordView.IsValid();
			}
			else
			{
				OnBackButtonPressed();
        isButtonPressed = false;
			}

			if(isValidSettings)
			{
				UpdatePasswordSettings();
			}
      else {
        isButtonPressed = false;
      }
		}

		void UpdatePasswordSettings()
		{
			ELVONORoomPrivacySetting roomSettings = GetCurrentGroupSettings();
			bool isNetworkAvailable = FIZZSDKWrapper.IsConnected();

			if(!isNetworkAvailable)
			{
			    if(FIZZUISDK.Instance.AlertView != null)
			    {
			      FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
			    }
          // Cleared when offline so that the user can retry once connected.
          isButtonPressed = false;
			} else {

        // Update password settings
				FIZZSDKWrapper.UpdateRoomPasswordRequest(passwordView.GetPassword(), roomSettings, data.RoomId,
				(req, act, err) => {
          // Cleared whatever the outcome; closing on success is left to
          // OnUpdateRoomPasswordAction.
          isButtonPressed = false;
        });
			}
		}

		#region ELVONOEventListeners

		void OnUpdateRoomPasswordAction(IFIZZRoomSettingsAction action, ELVONORoom room)
		{
			if(action.DidUpdatePassword())
			{
				OnBackButtonPressed();
			}
		}
		void OnUpdateRoomSettingsAction(IFIZZRoomSettingsAction action, ELVONORoom room)
		{
			// Closes only when the room becomes invite-only; other settings changes keep the view
			// open.
			if(action.DidUpdateRoomSettings() && action.RoomSettings == ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly)
			{
				OnBackButtonPressed();
			}
		}

		#endregion
	}
}
