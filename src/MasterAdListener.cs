/*
 * Reacts to ad library callbacks for the whole game. It initializes ads, survives scene loads, and
 * preloads a rewarded video and an interstitial once the ad config arrives. On ad close or reward
 * validation it acts on the string stored under the AdZone PlayerPrefs key: closed ads lead to a
 * scene load or a restart, and validated rewards credit currency, show a pop-up and refresh the
 * active scene's text.
 */
using UnityEngine;
using Tapdaq;
using UnityEngine.SceneManagement;
using System;

public class MasterAdListener : MonoBehaviour
{
    void Start()
    {
        AdManager.Init();
        // The object is kept across scene loads, since closing an ad itself loads scenes.
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
        TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
        TDCallbacks.RewardVideoValidated += OnRewardVideoValidated;
        TDCallbacks.AdClosed += OnAdClosed;
    }

    private void OnAdClosed(TDAdEvent e)
    {


        Debug.Log("this tyoe of ad close " + e.adType);
        // Unknown AdZone values do nothing. The three scene-loading cases reset cbAdTrigger to 0
        // first.
        switch (PlayerPrefs.GetString("AdZone"))
        {
            case "endoflevel":
                PlayerPrefs.SetInt("cbAdTrigger", 0);
				SceneManager.LoadScene("Map");
				break;
			case "retry":
                PlayerPrefs.SetInt("cbAdTrigger", 0);
                SceneManager.LoadScene("SingleMatchMode");
                break;
            case "levelskip":
                PlayerPrefs.SetInt("cbAdTrigger", 0);
                SceneManager.LoadScene("Map");
                break;
            case "lives":
                LivesWheelManager.instance.TurnWheel();
                break;
			case "MainMenu":
				SceneManager.LoadSceneAsync("MainMenu");
				break;
            case "lifesaver":
                // Restarts through whichever mode screen matches the last multiplayer type; any
                // other type does nothing.
                if (MatchInfo.LastMultiplayerType == MatchInfo.MultiplayerType.holeOne)
                {
                    HNOUIControlScript.Instance.RestartFromAd();

                }
                else if (MatchInfo.LastMultiplayerType == MatchInfo.MultiplayerType.threeStar)
                {
                    ThreeStarControlScript.Instance.RestartFromAd();
                }
                break;

        }

    }

    private void OnRewardVideoValidated(TDVideoReward videoReward)
    {
        
        // Stars grant 50 and boosters grant 3; each pop-up's callback takes no action.
        switch(PlayerPrefs.GetString("AdZone") )
        {
            case "stars":
                StoreManager.instance.CreditBalance("Stars", 50);
                PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
                {
                    description = "You Just Received 50 Free Stars. Putt on Player!",
                    title = "Free Stars",
                    type = PopUpWindow.Type.ok
                }, result =>
                {
                    if (result == PopUpWindow.Result.yes)
                    {
                    }
                });
                // Refreshes the shown balances in whichever scene is active.
                TextUpdate();
                break;
            case "boosters":
                StoreManager.instance.CreditBalance("Boosters", 3);
                PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
                {
                    description = "Would Just Received 3 Free Boosters. The Course is Waiting!",
                    title = "Free Boosters",
                    type = PopUpWindow.Type.ok
                }, result =>
                {
                    if (result == PopUpWindow.Result.yes)
                    {
                    }
                });
                TextUpdate();
                break;

        }

    }
    void TextUpdate()
    {
        // Only the listed scenes have text to refresh; others are skipped.
        switch (SceneManager.GetActiveScene().name)
        {
            case "MainMenu":
                MainMenu.Instance.UpdateText();
                break;
            // These names must match the active scene exactly.
            case "Map":
                MapCanvasGUI.Instance.UpdateText();
                break;
            case "SingleMatchMode":
                GameController.Instance.UpdateText();
                break;

            case "HoleNOneMode":
                HNOUIControlScript.Instance.UpdateText();
                break;

            case "ThreeStarMode":
                ThreeStarControlScript.Instance.UpdateText();
                break;
        }
    }

    private void OnTapdaqConfigLoaded()
    {
        // Ads are requested only after the config has loaded.
        AdManager.LoadRewardedVideo("rewarded_video");
        AdManager.LoadInterstitial("crosspromo");
    }




}
