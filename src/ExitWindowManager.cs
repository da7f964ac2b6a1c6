using UnityEngine;

/// <summary>
/// The exit window: the game quits only once the player confirms.
/// </summary>
public class ExitWindowManager : MonoBehaviour
{
    public static ExitWindowManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ExitButtonPressed()
    {
        PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
        {
            title = "Exit",
            description = "Do you want to quit the game?",
            type = PopUpWindow.Type.yesNo
        }, result =>
        {
            if (result == PopUpWindow.Result.yes)
                Application.Quit();
        });
    }
}
