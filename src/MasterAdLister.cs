/*
 * Receives Appodeal interstitial and rewarded-video callbacks and TapResearch survey callbacks on
 * one object kept across scene loads, and turns them into rewards. The PlayerPrefs string
 * VungleType decides which reward an ad gives, so it has to be set before the ad is shown.
 * Boosters, stars and lives are credited through StoreManager, while the Pass, Interstitual and
 * Retry values load a scene. Paths that do not return early then refresh the main menu or map text
 * so the balances show.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.SceneManagement;
using System;

public class MasterAdLister : MonoBehaviour, IInterstitialAdListener, IRewardedVideoAdListener {
    /// <summary>
    /// Must run before any ad or survey is shown, since the callbacks are registered only here;
    /// DontDestroyOnLoad keeps the listener alive after the scene that created it unloads.
    /// </summary>
    void Awake () {
		name = "MasterAdListener";
		DontDestroyOnLoad (gameObject);
		Appodeal.setInterstitialCallbacks (this);
		Appodeal.setRewardedVideoCallbacks (this);

		// Plain assignment replaces any delegate already set on these hooks rather than adding to
		// it.
		TapResearch.OnDidReceiveReward = new TapResearch.TRRewardDelegate(OnDidReceiveReward);
		TapResearch.OnSurveyModalDismissed = new TapResearch.TRSurveyModalDelegate (OnSurveyModalDismissed);
	}
	
	/// <summary>
	/// Credits the survey's quantity as Stars, then refreshes whichever of the two screens is
	/// active; in any other scene no text is refreshed.
	/// </summary>
	void OnDidReceiveReward (int quantity, string transactionIdentifier) {
		StoreManager.instance.CreditBalance ("Stars", quantity);
        switch (SceneManager.GetActiveScene().name)
        {
            case "MainMenu":
                MainMenu.Instance.UpdateText();
                break;
            case "Map":
                MapCanvasGUI.Instance.UpdateText();
                break;
       
        }
    }

	/// <summary>
	/// Shows a one-button notice when the survey closes; the stars themselves come from
	/// OnDidReceiveReward.
	/// </summary>
	void OnSurveyModalDismissed () {
		PopUpWindow.Info popUpInfo = new PopUpWindow.Info ();
		popUpInfo.description = "All Earned Stars Will Be Paid Out Within 2 Minutes";
		popUpInfo.title = "Survey Complete";
		popUpInfo.type = PopUpWindow.Type.ok;
        PopUpsManger.Instance.ShowPopUp(popUpInfo, (PopUpWindow.Result result) => 
        {
            if (result == PopUpWindow.Result.yes)
            {
            }
        });
    }

    #region Interstitial callback methods
    //interstitual
    public void onInterstitialLoaded()
    {
        print("Interstitial loaded");
    }
    public void onInterstitialFailedToLoad()
    {
        print("Interstitial failed");
    }
    public void onInterstitialShown()
    {
        print("Interstitial opened");
    }
    public void onInterstitialClosed()
    {
        print("Interstitial closed");
        // A VungleType matching none of these branches credits nothing and only reaches the text
        // refresh below.
        if (PlayerPrefs.GetString("VungleType") == "Boosters")
        {
            StoreManager.instance.CreditBalance("Boosters", 3);
        }
        else if (PlayerPrefs.GetString("VungleType") == "Lives")
        {
            // UpdateLives also starts a reload of the active scene, yet this path still falls
            // through to the text refresh.
            UpdateLives();
        }
        else if (PlayerPrefs.GetString("VungleType") == "Stars")
        {
            StoreManager.instance.CreditBalance("Stars", 25);
        }
        else if (PlayerPrefs.GetString("VungleType") == "Pass")
        {
            // Marks the level number stored in LevelInt complete, clears cbAdTrigger and returns,
            // so the text refresh is skipped while Map loads.
            LevelsMap.CompleteLevel(PlayerPrefs.GetInt("LevelInt"), 1);
            PlayerPrefs.SetInt("cbAdTrigger", 0);
            SceneManager.LoadSceneAsync("Map");
            return;
        }
        else if (PlayerPrefs.GetString("VungleType") == "Interstitual")
        {
            SceneManager.LoadSceneAsync("Map");
            PlayerPrefs.SetInt("cbAdTrigger", 0);
            return;
        }
        else if (PlayerPrefs.GetString("VungleType") == "Retry")
        {
            // Loads the active scene again by its own name, starting it over.
            SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
            PlayerPrefs.SetInt("cbAdTrigger", 0);
            return;
        }
        switch (SceneManager.GetActiveScene().name)
        {
            case "MainMenu":
                MainMenu.Instance.UpdateText();
                break;
            case "Map":
                MapCanvasGUI.Instance.UpdateText();
                break;

        }
    }
    public void onInterstitialClicked()
    {
        print("Interstitial clicked");
    }
    #endregion
    #region RewardedVideo callback methods
    public void onRewardedVideoLoaded()
    {
        print("Video loaded");
    }
    public void onRewardedVideoFailedToLoad()
    {
        print("Video failed");
    }
    public void onRewardedVideoShown()
    {
        print("Video shown");
    }
    public void onRewardedVideoClosed()
    {
        print("Video closed");
    }
    /// <summary>
    /// Handles only Boosters, Lives, Stars and Pass; Interstitual and Retry values bring no scene
    /// change here and only refresh text.
    /// </summary>
    public void onRewardedVideoFinished(int amount, string name)
    {
        print("Reward: " + amount + " " + name);
        //lifeline
        if (PlayerPrefs.GetString("VungleType") == "Boosters")
        {
            StoreManager.instance.CreditBalance("Boosters", 3);
        }
        else if (PlayerPrefs.GetString("VungleType") == "Lives")
        {
            UpdateLives();
        }
        else if (PlayerPrefs.GetString("VungleType") == "Stars")
        {
            StoreManager.instance.CreditBalance("Stars", 25);
        }
        else if (PlayerPrefs.GetString("VungleType") == "Pass")
        {
            LevelsMap.CompleteLevel(PlayerPrefs.GetInt("LevelInt"), 1);
            SceneManager.LoadSceneAsync("Map");
            PlayerPrefs.SetInt("cbAdTrigger", 0);
            return;
        }

        switch (SceneManager.GetActiveScene().name)
        {
            case "MainMenu":
                MainMenu.Instance.UpdateText();
                break;
            case "Map":
                MapCanvasGUI.Instance.UpdateText();
                break;

        }
    }
    #endregion
    //this is the lifeline
    void UpdateLives()
    {
        // Tops lives up toward a cap of 30 with double lives and 15 without. At 25 or more (10 or
        // more without), it adds the gap to the cap, so 27 gets 3. Below that it adds 5, so 22
        // becomes 27 and 7 becomes 12.
        if (Purchaser.instance.hasDoubleLives)
        {
            int currentLives = StoreManager.instance.Lives;
            if(currentLives >= 25)
            {
                int toAdd = 30 - currentLives;
                StoreManager.instance.CreditBalance("Lives", toAdd);
            }
            else
            {
                StoreManager.instance.CreditBalance("Lives", 5);
            }
        }
        else
        {
            int currentLives = StoreManager.instance.Lives;
            if (currentLives >= 10)
            {
                int toAdd = 15 - currentLives;
                StoreManager.instance.CreditBalance("Lives", toAdd);
            }
            else
            {
                StoreManager.instance.CreditBalance("Lives", 5);
            }
        }
        // Runs on every path after the credit, so the reload starts once the balance has changed.
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
    }
}
