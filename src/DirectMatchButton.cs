using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Create a test button for matches, pulling up a "player B" ID
public class DirectMatchButton : MonoBehaviour
{
    public InputField ServerIDField;
    public Text PlayerIDField;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // This refreshes every frame, so the label always shows the current UserInfo.ID, which is
        // saved as DirectPlayerID.
        PlayerIDField.text = UserInfo.ID;
    }

    private void SetupMatchInfo()
    {
        // This room name is used whenever the input field is null or empty.
        string roomName = "aba";

        // Use a different server room name if specified
        if (!string.IsNullOrEmpty(ServerIDField.text)) {
            roomName = ServerIDField.text;
        }

        // Direct play always asks for match type 2.
        int matchTypeId = 2;
        Match match = MatchInfo.GetMatch(matchTypeId);

        MatchInfo.ClearInfo();
        BoostersInfo.ClearInfo();
        // The Last* fields are assigned only after both ClearInfo calls.
        MatchInfo.LastRoomName = roomName;

        LevelToLoad levelToLoad = match.GetRandomUnusedLevel();
        MatchInfo.LastMatchTypeId = matchTypeId;
        MatchInfo.LastLevelNumber = levelToLoad.levelString;
        MatchInfo.LastLevelLocation = levelToLoad.location;

        PlayerPrefs.SetInt("LevelType", match.matchTypeId);
        PlayerPrefs.SetString("DirectPlayerID", PlayerIDField.text);
        PlayerPrefs.SetInt("DirectChallengeMode", 1);
        PlayerPrefs.SetString("DirectChallengeRoomName", roomName);
    }

    // Load a session from the "Direct Play" button
    public void LaunchDirectPlay()
    {
        // The match info and PlayerPrefs must be written before the scene load so
        // MultiplayerMatchMode can read them on startup.
        SetupMatchInfo();
        SceneManager.LoadSceneAsync("MultiplayerMatchMode");
    }
}
