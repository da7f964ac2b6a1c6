/*
 * Drives the user settings screen: it shows the player's nick, mood, avatar, auto-translation
 * switch, account buttons and blocked-user count from FIZZSDKWrapper, and sends edits back as
 * profile requests. Awake sets input limits and localized labels, and each show or refresh reloads
 * the displayed values through LoadUI. Handlers are subscribed in OnEnable and removed in
 * OnDisable, so events reach the view only while it is enabled. Nick and mood edits are trimmed,
 * compared with the cached value, checked for length and connectivity, and restored from the cache
 * when the request reports an error. Register and sign-in share one isButtonPressed flag that
 * blocks repeated presses until a result or cancel event arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using ELVONO.UI.Core;
using ELVONO.UI.Config;
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.ELVONOEnum;
using ELVONO.Requests;

namespace ELVONO.UI.Components
{
	public class UIUserSettingsView : UITransitableComponent
	{
		/// <summary>
		/// PlayerPrefs key for the game token; it is cleared before the register or login view
		/// opens and overwritten with the token carried by a success event.
		/// </summary>
		private const string KEY_GAME_TOKEN = "userToken";

		[SerializeField]
		private Text titleLabel;

		[SerializeField]
		private Image mainBackground;

		[SerializeField]
		private Image headerBackground;

		[SerializeField]
		private Button backButton;

		[SerializeField]
		private UIAvatar avatar;

		[SerializeField]
		private UIUpdateSettingsInput userNickSettings;

		[SerializeField]
		private UIUpdateSettingsInput userMoodSettings;

		[SerializeField]
		private GameObject autoTranslationContainer;

		[SerializeField]
		private Image autoTranslationIcon;

		[SerializeField]
		private Text autoTranslationText;

		[SerializeField]
		private UIToggle autoTranslationToggleButton;

		[SerializeField]
		private Button registerUserButton;

		[SerializeField]
		private Button signInButton;

		[SerializeField]
		private Text blockListTitle;

		[SerializeField]
		private GameObject blockedUsersView;

		[SerializeField]
		private Button blockedUserButton;

		[SerializeField]
		private Text blockedUserCountLabel;

		[SerializeField]
		private Text buildDetailText;

		[SerializeField]
		private ScrollRect settingsScrollView;

		/// <summary>
		/// Shared guard for register and sign-in. It is set on press and cleared only by the
		/// offline path or by the register and login success and cancel handlers, so both buttons
		/// stay inert until one of those runs.
		/// </summary>
		private bool isButtonPressed = false;

		protected override void Awake()
		{
			base.Awake();
			Initialize();
			Localization();
		}

		private void Start()
		{
			// applyConfig is inherited from the base class; when it is false the inspector styling
			// is left as authored.
			if (applyConfig)
			{
				UpdateConfiguration(UIConfig.userSettingsViewConfig);
			}
		}

		public override void OnUIShow()
		{
			base.OnUIShow();
			Initialize();
			LoadUI();
		}

		public override void OnUIRefresh()
		{
			base.OnUIRefresh();
			LoadUI();
		}

		public override void OnEnable()
		{
			base.OnEnable();

			// The events are static, so OnDisable must remove exactly these handlers, or the event
			// keeps calling into this instance after it is disabled.
			ELVONOEvents.OnRegisterSuccess += OnSignUpSuccess;
			ELVONOEvents.OnRegisterCancel += OnSignUpCancel;

			ELVONOEvents.OnLoginSuccess += OnSignInSuccess;
			ELVONOEvents.OnLoginCancel += OnSignInCancel;

			backButton.onClick.AddListener(OnBackButtonPressed);
			signInButton.onClick.AddListener(OnSingInButtonPressed);

			userNickSettings.onSettingsUpdate.AddListener(OnSubmitNick);
			userMoodSettings.onSettingsUpdate.AddListener(OnSubmitMood);

			registerUserButton.onClick.AddListener(OnRegisterButtonPressed);
			blockedUserButton.onClick.AddListener(OnAddBlockUserButtonPressed);

			autoTranslationToggleButton.onValueChanged.AddListener(OnAutoTranslationValueChanged);
		}

		public override void OnDisable()
		{
			base.OnDisable();

			ELVONOEvents.OnRegisterSuccess -= OnSignUpSuccess;
			ELVONOEvents.OnRegisterCancel -= OnSignUpCancel;

			ELVONOEvents.OnLoginSuccess -= OnSignInSuccess;
			ELVONOEvents.OnLoginCancel -= OnSignInCancel;

			backButton.onClick.RemoveListener(OnBackButtonPressed);
			signInButton.onClick.RemoveListener(OnSingInButtonPressed);

			userNickSettings.onSettingsUpdate.RemoveListener(OnSubmitNick);
			userMoodSettings.onSettingsUpdate.RemoveListener(OnSubmitMood);

			registerUserButton.onClick.RemoveListener(OnRegisterButtonPressed);
			blockedUserButton.onClick.RemoveListener(OnAddBlockUserButtonPressed);

			autoTranslationToggleButton.onValueChanged.RemoveListener(OnAutoTranslationValueChanged);
		}

		/// <summary>
		/// Each element receives its own sub-config; text content is not touched here and comes
		/// from Localization and LoadUI.
		/// </summary>
		public void UpdateConfiguration(UIUserSettingsViewConfig config)
		{
			UIExtentions.UpdateConfiguration(mainBackground, config.mainBackgroundConfig);
			avatar.UpdateConfiguration(config.avatarConfig);

			userNickSettings.UpdateConfiguration(config.userNickSettingsConfig);
			userMoodSettings.UpdateConfiguration(config.userMoodSettingsConfig);

			UIExtentions.UpdateConfiguration(autoTranslationIcon, config.autoTranslationIconConfig);
			UIExtentions.UpdateConfiguration(autoTranslationText, config.autoTranslationTextConfig);

			UIExtentions.UpdateConfiguration(registerUserButton, config.registerUserButtonConfig);
			UIExtentions.UpdateConfiguration(signInButton, config.signInButtonConfig);

			UIExtentions.UpdateConfiguration(blockListTitle, config.blockListTitleConfig);
			UIExtentions.UpdateConfiguration(buildDetailText, config.buildDetailTextConfig);
		}

		/// <summary>
		/// Runs only from Awake, so labels use the language active at that moment and are not
		/// redone on later shows.
		/// </summary>
		private void Localization()
		{
			titleLabel.text = Registry.localization.GetText("Settings_TitleSettings");
			autoTranslationText.text = Registry.localization.GetText("Settings_AutoTranslation");
			blockListTitle.text = Registry.localization.GetText("Settings_BlockList");
			// Button captions are taken from the first Text among each button's children, so each
			// button needs such a child.
			registerUserButton.GetComponentInChildren<Text>().text = Registry.localization.GetText("Settings_Register");
			signInButton.GetComponentInChildren<Text>().text = Registry.localization.GetText("Settings_SignIn");

			userNickSettings.SetPlaceHolderText(Registry.localization.GetText("Settings_EnterNick"));
			userMoodSettings.SetPlaceHolderText(Registry.localization.GetText("Settings_EnterMood"));
		}

		private void Initialize()
		{
			// Nick must be 3 to 20 characters and mood at most 30; OnSubmitNick and OnSubmitMood
			// repeat the 3 and 30 bounds when checking submitted text.
			userNickSettings.SetCharacterLimit(3, 20);
			userMoodSettings.SetCharacterLimit(0, 30);
		}

		private void LoadUI()
		{
			// A value of 1 is the top of the vertical scroll range, so every load starts the list
			// at its top.
			settingsScrollView.verticalNormalizedPosition = 1f;
			userNickSettings.SetText(FIZZSDKWrapper.GetUserNick(), false);
			userMoodSettings.SetText(FIZZSDKWrapper.GetUserMood(), false);
			ShowAvatar(FIZZSDKWrapper.GetMyProfile().Avatar);

			// The app-level flag decides whether the switch is shown at all; the user's own
			// setting is read into the toggle only when the app allows translation.
			bool isAutoTranslationEnabled = FIZZSDKWrapper.GetAppMeta().IsTranslationEnabled;

			autoTranslationContainer.SetActive(isAutoTranslationEnabled);
			if (isAutoTranslationEnabled)
			{
				autoTranslationToggleButton.isOn = FIZZSDKWrapper.IsAutoTranslationEnabled();
			}

			// Both account buttons show only while the user is an anonymous guest, so each load,
			// including loads after a sign-in or register result, follows the account.
			registerUserButton.gameObject.SetActive(FIZZSDKWrapper.GetMyProfile().IsAnonymous);
			signInButton.gameObject.SetActive(FIZZSDKWrapper.GetMyProfile().IsAnonymous);

			blockedUsersView.gameObject.SetActive(true);
			ELVONORelationshipList blockedUserList = FIZZSDKWrapper.GetRelationshipList(ELVONORelationshipListType.RelationshipListTypeBlocked);
			// Zero blocked users leaves the label empty instead of showing "0"; for example, 4
			// blocked users shows "4".
			blockedUserCountLabel.text = blockedUserList.Users.Count > 0 ? blockedUserList.Users.Count.ToString() : string.Empty;

			buildDetailText.text = "v0.1 b59";
		}

		private void ShowAvatar(ELVONOAvatarInfo avatarInfo)
		{
			avatar.LoadAvatar(avatarInfo, false);
		}

		private void OnSubmitNick(string nick)
		{
			// Trimming first means "  Sam  " is written back and compared as "Sam" before any
			// check runs.
			nick = nick.Trim();
			userNickSettings.SetText(nick, false);

			string cachedNick = FIZZSDKWrapper.GetUserNick();
			// An unchanged nick sends no request and shows no error.
			if (nick.Equals(cachedNick))
			{
				return;
			}

			// For example, "Al" (2 characters) shows the limit message with 3 inserted and sends
			// nothing, while the typed text stays in the field.
			if (nick.Length < 3)
			{
				userNickSettings.SetErrorMessage(string.Format(Registry.localization.GetText("Settings_NickLimit"), 3));
				return;
			}

			// When offline, the field is reset to the cached nick and no request is sent.
			bool isConnected = FIZZSDKWrapper.IsConnected();
			if (!isConnected)
			{
				if (FIZZUISDK.Instance.AlertView != null)
				{
					FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
				}

				userNickSettings.SetText(FIZZSDKWrapper.GetUserNick(), false);
				return;
			}

			// The callback handles only failure by reverting to the cached nick; on success the
			// typed nick is already on screen.
			FIZZSDKWrapper.UpdateProfileNickRequest(nick, delegate (IFIZZUpdateProfileRequest req, ELVONOError err)
			{
				if(err != null)
				{
					userNickSettings.SetText(FIZZSDKWrapper.GetUserNick(), false);
				}
			});
		}

		private void OnSubmitMood(string mood)
		{
			mood = mood.Trim();
			userMoodSettings.SetText(mood, false);

			if (mood.Equals(FIZZSDKWrapper.GetUserMood()))
			{
				return;
			}

			// Mood has no minimum, so an empty string passes and is sent if it differs from the
			// cached mood; for example, 31 characters shows the limit message with 30 inserted.
			if (mood.Length > 30)
			{
				userMoodSettings.SetErrorMessage(string.Format(Registry.localization.GetText("Settings_MoodLimit"), 30));
				return;
			}

			bool isConnected = FIZZSDKWrapper.IsConnected();
			if (!isConnected)
			{
				if (FIZZUISDK.Instance.AlertView != null)
				{
					FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
				}

				userMoodSettings.SetText(FIZZSDKWrapper.GetUserMood(), false);
				return;
			}

			FIZZSDKWrapper.UpdateProfileMoodRequest(mood, delegate (IFIZZUpdateProfileRequest request, ELVONOError error)
            {
				if (error != null)
				{
					userMoodSettings.SetText(FIZZSDKWrapper.GetUserMood(), false);
				}
			});
		}

		private void OnBackButtonPressed()
		{
			// Slides out to the right with a 0.25 duration, matching the slide-in used for the
			// blocked-users view.
			UITransitionSlideOut.Config transitionConfig = new UITransitionSlideOut.Config(
				0.25f,
				UITransitionSlide.SlideDirection.right);
			Hide(transitionConfig);
		}

		private void OnRegisterButtonPressed()
		{
			// A second press while a register or login flow is pending is ignored.
			if (isButtonPressed)
			{
				return;
			}

			isButtonPressed = true;

			bool isConnected = FIZZSDKWrapper.IsConnected();
			if (!isConnected)
			{
				if (FIZZUISDK.Instance.AlertView != null)
				{
					FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
				}
				// Releasing the guard here matters: no register or login event follows an offline
				// press, so without it both account buttons would stay locked.
				isButtonPressed = false;
				return;
			}

			// set the existing game token to empty
			PlayerPrefs.SetString(KEY_GAME_TOKEN, string.Empty);

			// The token stays empty until OnSignUpSuccess stores a new one; a cancel leaves it
			// empty.
			FIZZSDKWrapper.ShowRegisterView("http://www.google.com");
		}

		private void OnSingInButtonPressed()
		{
			if (isButtonPressed)
			{
				return;
			}

			isButtonPressed = true;

			bool isConnected = FIZZSDKWrapper.IsConnected();
			if (!isConnected)
			{
				if (FIZZUISDK.Instance.AlertView != null)
				{
					FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
				}
				isButtonPressed = false;
				return;
			}

			// set the existing game token to empty
			PlayerPrefs.SetString(KEY_GAME_TOKEN, string.Empty);

			// Same flow as registration; the guard stays set until OnSignInSuccess or
			// OnSignInCancel runs.
			FIZZSDKWrapper.ShowLoginView("http://www.google.com");
		}

		private void OnAutoTranslationValueChanged(bool autoTranslate)
		{
			// Each change of the switch is passed straight to the wrapper, with no connectivity
			// check.
			FIZZSDKWrapper.SetAutoTranslation(autoTranslate);
		}

#region Event Handlers

		private void OnAvatarSelectionButtonPressed()
		{
			// Listeners are attached before the selection view opens and detached in
			// OnAvatarUIClosedEvent, so they last for one selection session.
			EnableAvatarSelectionEvents();
			if (FIZZUISDK.Instance.AvatarSelectionView != null)
			{
				FIZZUISDK.Instance.AvatarSelectionView.ShowAvatarSelection(FIZZSDKWrapper.GetMyProfile().Avatar);
			}
		}

		private void OnAddBlockUserButtonPressed()
		{
			if (FIZZUISDK.Instance.BlockedUsersView != null)
			{
                UITransitionSlideIn.Config transitionConfig = new UITransitionSlideIn.Config(
                    0.25f,
                    UITransitionSlide.SlideDirection.right);
				// Opens the blocked-users view through pushState, sliding in from the right with
				// the same 0.25 duration the back button uses.
				FIZZUISDK.Instance.BlockedUsersView.Show(RouterHistoryMode.pushState, transitionConfig);
			}
		}

		private void EnableAvatarSelectionEvents()
		{
			if (FIZZUISDK.Instance.AvatarSelectionView != null)
			{
				FIZZUISDK.Instance.AvatarSelectionView.avatarSelectedEvent.AddListener(OnAvatarSelectedEvent);
				FIZZUISDK.Instance.AvatarSelectionView.avatarUpdatedEvent.AddListener(OnAvatarUpdatedEvent);
				FIZZUISDK.Instance.AvatarSelectionView.avatarUIClosedEvent.AddListener(OnAvatarUIClosedEvent);
			}
		}

		private void DisableAvatarSelectionEvents()
		{
			if (FIZZUISDK.Instance.AvatarSelectionView != null)
			{
				FIZZUISDK.Instance.AvatarSelectionView.avatarSelectedEvent.RemoveListener(OnAvatarSelectedEvent);
				FIZZUISDK.Instance.AvatarSelectionView.avatarUpdatedEvent.RemoveListener(OnAvatarUpdatedEvent);
				FIZZUISDK.Instance.AvatarSelectionView.avatarUIClosedEvent.RemoveListener(OnAvatarUIClosedEvent);
			}
		}

		private void OnAvatarSelectedEvent(ELVONOAvatarInfo avatarInfo)
		{
			// A selection only previews the avatar locally; the profile changes only in
			// OnAvatarUpdatedEvent.
			ShowAvatar(avatarInfo);
		}

		private void OnAvatarUpdatedEvent(ELVONOAvatarInfo avatarInfo)
		{
			// Null info or an empty URL is ignored, leaving whatever preview is currently shown.
			if (avatarInfo != null && !string.IsNullOrEmpty(avatarInfo.AvatarUrl))
			{
				// An update goes out only when the profile has no avatar yet or the URL differs.
				// For example, with current URL A, picking B sends a request, while picking A
				// again does nothing.
				bool proceedForUpdate = FIZZSDKWrapper.GetMyProfile().Avatar == null ||
						!avatarInfo.AvatarUrl.Equals(FIZZSDKWrapper.GetMyProfile().Avatar.AvatarUrl);

				if (proceedForUpdate)
				{
					bool isConnected = FIZZSDKWrapper.IsConnected();
					if (!isConnected)
					{
						if (FIZZUISDK.Instance.AlertView != null)
						{
							FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
						}

						// When offline, the preview reverts to the profile's current avatar and no
						// request is sent.
						ShowAvatar(FIZZSDKWrapper.GetMyProfile().Avatar);
						return;
					}

					FIZZSDKWrapper.UpdateProfileAvatarRequest(avatarInfo, delegate(IFIZZUpdateProfileRequest request,ELVONOError error)
                    {
						if(error != null)
						{
							// On error the preview is reset to the avatar the profile still holds.
							ShowAvatar(FIZZSDKWrapper.GetMyProfile().Avatar);
						}
					});
				}
			}
		}

		private void OnAvatarUIClosedEvent(ELVONOAvatarInfo avatarInfo)
		{
			// Ends the selection session by removing the three listeners added in
			// EnableAvatarSelectionEvents.
			DisableAvatarSelectionEvents();
		}

		private void OnSignUpSuccess(string updateToken)
		{
			isButtonPressed = false;
			// The new token is stored and saved to disk at once, then LoadUI hides the account
			// buttons if the profile is no longer anonymous.
			PlayerPrefs.SetString(KEY_GAME_TOKEN, updateToken);
			PlayerPrefs.Save();
			LoadUI();
		}

		private void OnSignUpCancel()
		{
			// Cancel re-enables the buttons and reloads, but leaves the token that the press
			// handler cleared.
			isButtonPressed = false;
			LoadUI();
		}

		private void OnSignInSuccess(string updateToken)
		{
			isButtonPressed = false;
			// Same handling as registration success: the token is saved immediately and the view
			// reloads for the signed-in profile.
			PlayerPrefs.SetString(KEY_GAME_TOKEN, updateToken);
			PlayerPrefs.Save();
			LoadUI();
		}

		private void OnSignInCancel()
		{
			// As with register cancel, the cleared token is left as it is.
			isButtonPressed = false;
			LoadUI();
		}

#endregion
	}
}
