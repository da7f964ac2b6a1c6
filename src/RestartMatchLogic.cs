/*
 * Runs a two-player rematch handshake over Photon. Each side sets its own wish and sends an RPC,
 * and whichever side sees both wishes asks the master client to broadcast the start. Every client
 * then reloads the multiplayer scene one second later. Chat bubbles show the question or answer
 * for each player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RestartMatchLogic : Photon.MonoBehaviour
{
    const string restartQuestion = "Want to play again?";
    const string restartAnswerNegative = "I can't.";
    const string restartAnswerPositive = "Yes, sure!";

    [SerializeField]
    GameObject myChatboxObject;

    [SerializeField]
    Text myChatboxText;

    [SerializeField]
    GameObject opponentChatboxObject;

    [SerializeField]
    Text opponentChatboxText;



	[SerializeField] CanvasGroup restartButtonCanvas;

    bool myPlayerWantsToRestart = false,
        opponentWantsToRestart = false;

    public static bool RestartIsStarted;

    /// <summary>
    /// Resets every flag on each enable, so a re-shown object starts a fresh handshake.
    /// </summary>
    void OnEnable()
    {
        RestartIsStarted = false;
        myPlayerWantsToRestart = false;
        opponentWantsToRestart = false;
    }

    void Update()
    {
        if (myPlayerWantsToRestart && !opponentWantsToRestart && PhotonNetwork.playerList.Length < 2)
        {
            SetChatboxText(false, restartAnswerNegative);
        }
    }

    public void RestartButtonPressed()
    {
		// The button dims and stops taking input, so the request is sent only once.
		DeactivateRestartButton();
		ShowAndStartRestartRequest ();
    }

	void ShowNotEnoughCoinsError()
	{
		PopUpWindow.Info popUpInfo = new PopUpWindow.Info ();
		popUpInfo.title = "Not enough coins!";
		popUpInfo.description = "You don't have enough coins\n to restart this match.";
		popUpInfo.type = PopUpWindow.Type.ok;
		PopUpsManger.Instance.ShowPopUp (popUpInfo, (PopUpWindow.Result result) => { });
	}

    void ShowAndStartRestartRequest()
    {
        myPlayerWantsToRestart = true;

        if (opponentWantsToRestart)
        {
            SetChatboxText(true, restartAnswerPositive);
            SendStartingRestartMessage();
        }
        else
        {
            SetChatboxText(true, restartQuestion);
        }

        // Sent on both paths, so the opponent's handler also sees both wishes and shows the
        // positive reply.
        photonView.RPC("RestartMessageRecieved", PhotonTargets.Others);
    }

    void SendStartingRestartMessage()
    {
        // Both players come here once both want to restart: the master client alone sends the start, so it comes once.
        if (PhotonNetwork.isMasterClient)
            photonView.RPC("StartingRestartRecieved", PhotonTargets.AllViaServer);
    }

    [PunRPC]
    void RestartMessageRecieved()
    {
        opponentWantsToRestart = true;

        if (myPlayerWantsToRestart)
        {
            SetChatboxText(false, restartAnswerPositive);
            SendStartingRestartMessage();
        }
        else
        {
            SetChatboxText(false, restartQuestion);
        }
    }

    [PunRPC]
    void StartingRestartRecieved()
    {
        // RestartLevel is invoked by name one second later, so renaming that method breaks the
        // reload.
        Invoke("RestartLevel", 1f);
    }

    void SetChatboxText(bool chatboxIsMine, string text)
    {
        if (chatboxIsMine)
        {
            myChatboxObject.SetActive(true);
            myChatboxText.text = text;
        }
        else
        {
            opponentChatboxObject.SetActive(true);
            opponentChatboxText.text = text;
        }
    }

	void DeactivateRestartButton()
	{
		restartButtonCanvas.alpha = 0.6f;
		restartButtonCanvas.interactable = false;
	}

    void RestartLevel()
    {
        // Set true just before the load; OnEnable on any instance sets it back to false.
        RestartIsStarted = true;
        SceneManager.LoadSceneAsync("MultiplayerMatchMode");
    }
}
