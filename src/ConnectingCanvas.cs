/*
 * Drives the screen shown while a match is being found. Awake registers the static Instance, shows
 * the background, copies the player's avatar texture from AvatarController.Instance and tweens
 * both avatar frames outward to mirrored positions. Other code then calls EditText to show status
 * messages, OpponentFound to lock the screen and stop the opponent spinner, and PushMoney to slide
 * the bank panels. Hiding through ShowCanvas(false) raises onCanvasHidden.
 * AvatarController.Instance must already exist when this Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

/*
 *  Shows all information regarding the connection
 *  process to the user.
 * 
 */

public class ConnectingCanvas : MonoBehaviour 
{

	#region Constant Variables

	const string connectingString = "Connecting to our servers.";
	const string roomString = "Searching for room.";
	const string opponentString = "Waiting for your opponent.";
  /// <summary>
  /// Both failure cases show the same "Creating new room." text.
  /// </summary>
  const string joinFailed = "Creating new room.";
  const string joinRandomFailed = "Creating new room.";
  const string connected = "Connected.";

	#endregion

	#region Public Variables

	/// <summary>
	/// Each value maps to exactly one of the constants above inside EditText.
	/// </summary>
	public enum TextType
	{
		connecting,
		searchingRoom,
		waitingForOpponent,
	  joinFailed,
    joinRandomFailed,
    connected
	}

	/// <summary>
	/// Set in Awake, so the most recently awakened canvas is the one reachable here.
	/// </summary>
	public static ConnectingCanvas Instance;

	public static event System.Action onCanvasHidden;

  /// <summary>
  /// Only reset to false in this class, in Awake and in OpponentFound.
  /// </summary>
  public static bool IsAvatarUpdated;

	#endregion

	#region Serialize Fields

  [SerializeField]private GameObject backgroundObject;
  [SerializeField]private Text text;


  [SerializeField]private OppAvatarSpinner _avatarSpinner;
  [SerializeField]private RawImage _myAvatar;
  [SerializeField]private RectTransform _myAvatarRect;
  [SerializeField]private RectTransform _oppAvatarRect;

  [SerializeField]private float _avatarPositionX;
  [SerializeField]private float _avatarAppearSpeed;

  [SerializeField]private RectTransform _myBank;
  [SerializeField]private RectTransform _oppBank;

  [SerializeField]private GameObject backButton;

	#endregion

	#region MonoBehaviour Callbacks

  void Awake()
  {
    Instance = this;
    IsAvatarUpdated = false;
    // Showing does not raise onCanvasHidden; only a hide does.
    ShowCanvas(true);

    _myAvatar.texture = AvatarController.Instance.Avatar.texture;

    // With _avatarPositionX = 200, my avatar ends at x = -200 and the opponent's at x = 200, each
    // overshooting elastically on arrival.
    _myAvatarRect.transform.DOLocalMoveX(-_avatarPositionX, _avatarAppearSpeed).SetEase(Ease.OutElastic);
    _oppAvatarRect.transform.DOLocalMoveX(_avatarPositionX, _avatarAppearSpeed).SetEase(Ease.OutElastic);
  }

	#endregion

	#region Public Methods

	public void ShowCanvas(bool shouldShow)
	{
		backgroundObject.SetActive(shouldShow);

		// The event fires only when hiding, and only if something has subscribed.
		if (!shouldShow && onCanvasHidden != null)
		{
			onCanvasHidden();
		}
	}

	public void EditText(TextType textType)
	{
		// A value outside the enum matches no case and clears the label to empty.
		string stringToSet = string.Empty;

		switch (textType)
		{
			case TextType.connecting: 
				stringToSet = connectingString;
				break;
			case TextType.searchingRoom:
				stringToSet = roomString;
				break;
			case TextType.waitingForOpponent:
				stringToSet = opponentString;
				break;
      case TextType.joinFailed:
          stringToSet = joinFailed;
          break;
      case TextType.joinRandomFailed:
          stringToSet = joinRandomFailed;
          break;
      case TextType.connected:
          stringToSet = connected;
          break;
		}

		text.text = stringToSet;
	}

  /// <summary>
  /// Overload for free-form status text that does not fit the fixed messages.
  /// </summary>
  public void EditText(string message)
  {
    text.text = message;
  }

	/* Cancel Button on the connecting screen. */
	public void CancelButtonPressed()
	{
    // Return to the main menu
    SceneManager.LoadSceneAsync(SceneInfo.MainMenuSceneIndex);
	}

  /* Opponent Found, disable back button so players cannot stop the game. */
  public void OpponentFound()
  {
    // The back button is hidden so the match cannot be abandoned once paired.
    backButton.SetActive(false);
    IsAvatarUpdated = false;
    _avatarSpinner.StopSpinning();
  }

  public void PushMoney()
  {
    // The offsets are fixed and not mirrored: my bank goes to x = 150, the opponent's to x = -130,
    // both over 0.3 seconds.
    _myBank.transform.DOLocalMoveX(150, 0.3f);
    _oppBank.transform.DOLocalMoveX(-130, 0.3f);
  }

	#endregion
}
