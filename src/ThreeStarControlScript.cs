/*
 * Runs the in-level flow of the three-star streak mode. It compares the shot count with a par one
 * lower than the level's, offers one ad-funded save on the first failure and ends the run on the
 * second. On a finish it raises the streak, and the next prize comes from the StageAmounts table.
 * Results are sent to PlayFab statistics when the client is logged in, and to Unity Analytics
 * events. UI buttons call the public methods, and the object is reachable through the static
 * Instance.
 */
using System.Collections;
using System.Collections.Generic;
using Tapdaq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using Stores;



public class ThreeStarControlScript : MonoBehaviour
{
    /// <summary>
    /// Overwritten in each Awake, so it points to the instance that woke most recently.
    /// </summary>
    public static ThreeStarControlScript Instance;

    [SerializeField]
    private StageAmounts stageAmountInts;
    /// <summary>
    /// Stars given by KeepStars; starts at 200 and is replaced from winAmount in NextStage.
    /// </summary>
    private int prizeInt = 200;
    [SerializeField]
    private Text shotTextMesh, DoubleUpText, totalStarText, levelParText, inGameboosterText;
    [SerializeField]
    private Text[] streakIntText, prizeIntText;
    public Text levelNumberText;
    /// <summary>
    /// streakInt counts finished stages in this run; levelPar is the shot limit, one below
    /// Level.Instance.par.
    /// </summary>
    private int streakInt, boosterInt, levelPar;
    [SerializeField]
    private GameObject Cam, SaveContain, _retryObject, currencyContain, scoreTextContain, finishGO, failGO, _finishLeader, buttonPanel;
    [SerializeField]
    private GameObject[] birdButton;
    public GameObject skyCam;
    private GameObject _ball;
    public ShopPanel _shopPanel;
    private BallBehaviour ballScript;
    private CameraHolder camScript;
    /// <summary>
    /// finishIsActive blocks repeated fail checks and KillShop while a result panel is up;
    /// hasFailed records that the one save has been used.
    /// </summary>
    private bool finishIsActive, hasFailed;

    void Awake()
    {
        // Set in Awake so other scripts can use Instance in their Start.
        Instance = this;
    }

    void Start()
    {
        // Needs an object tagged "ball" in the scene, or the next line throws.
        _ball = GameObject.FindWithTag("ball");
        ballScript = _ball.GetComponent<BallBehaviour>();
        camScript = Cam.GetComponent<CameraHolder>();

        totalStarText.text = StoreManager.instance.Stars.ToString();
        UpdateText();

        // Example: a level with par 4 gives a limit of 3 shots.
        levelPar = (Level.Instance.par) - 1;
        levelParText.text = levelPar.ToString();


        foreach (Text text in prizeIntText)
        {
            text.text = prizeInt.ToString();
        }

        streakIntText[0].text = streakInt.ToString();

        // Loads a rewarded video in advance so LifeSaver can show it later.
        if (AdManager.IsRewardedVideoReady("rewarded_video") != true)
        {
            AdManager.LoadRewardedVideo("rewarded_video");
            Debug.Log("We are loaded the ads");
        }
    }

    private void LateUpdate()
    {
        shotTextMesh.text = BallBehaviour.noOfHits.ToString();

        // Fails the run once the shot count reaches the limit and the ball has come to rest. The
        // finishIsActive guard makes Failed run once per attempt.
        if (BallBehaviour.noOfHits == levelPar)
        {
            if (!ballScript.isShot)
            {
                if (!finishIsActive)
                {
                    finishIsActive = true;
                    Failed();
                }
            }
        }

    }

    /// <summary>
    /// Puts the ball back and returns the HUD from the currency view to the score view.
    /// </summary>
    void FailOff()
    {
        ballScript.ResetBall();
        ballScript.StopBall();
        buttonPanel.SetActive(true);

        currencyContain.SetActive(false);
        scoreTextContain.SetActive(true);
    }

    public void GameOver()
    {
        finishIsActive = true;
        print("1 The streak is " + streakInt);
        // The streak goes up before the prize lookup, so the table index is the new streak plus 2.
        // Example: streak 0 becomes 1 and reads winAmount[3], which requires at least streak + 3
        // entries.
        streakInt++;
        print("2 The streak is " + streakInt);


        DoubleUpText.text = stageAmountInts.winAmount[streakInt + 2].ToString();


        foreach (var intText in streakIntText)
        {
            intText.text = streakInt.ToString();
        }


        // Both weekly statistics receive the same streak value; nothing is sent while logged out.
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            Dictionary<string, int> newData = new Dictionary<string, int>
            {
                {"Weekly leaderboard3", streakInt},
                {"Weekly leaderboard4", streakInt}
            };

            PlayFabManager.UpdateUserStatistics(newData);
        }
        buttonPanel.SetActive(false);
        finishGO.SetActive(true);

        LadderLeaderManager.Instance.ShowWindow("Three");
        _finishLeader.SetActive(true);
        currencyContain.SetActive(true);
        scoreTextContain.SetActive(false);
    }

    /// <summary>
    /// Waits one second, then returns camera and ball to the last safe point with zero velocity and
    /// hides the retry prompt.
    /// </summary>
    IEnumerator ResetBall()
    {
        yield return new WaitForSeconds(1f);
        _retryObject.SetActive(false);
        camScript.ResetCamera();
        ballScript.RepositionToLastSafePoint();
        ballScript.StopBall();
        _retryObject.transform.localScale = new Vector3(0, 0, 0);
        ballScript.cachedRigidbody.velocity = Vector3.zero;
    }

    void Failed()
    {
        buttonPanel.SetActive(false);
        currencyContain.SetActive(true);
        scoreTextContain.SetActive(false);
        // The first failure opens the save offer; any later one shows the fail panel and logs the
        // streak reached.
        if (!hasFailed)
        {
            SaveContain.SetActive(true);
            hasFailed = true;
        }
        else
        {
            failGO.SetActive(true);
            Analytics.CustomEvent("HoleOneFail", new Dictionary<string, object>
            {
                    { "Streak", streakInt }
            });
            streakIntText[2].text = streakInt.ToString();
        }
    }

    public void UpdateText()
    {
        totalStarText.text = StoreManager.instance.Stars.ToString();

        // Having the key at all counts as unlimited, whatever value it holds.
        if (PlayerPrefs.HasKey("UnlimitedBoosters"))
        {
            inGameboosterText.text = "Infinite";
        }
        else
        {
            inGameboosterText.text = StoreManager.instance.Boosters.ToString();
        }
    }

    public void LifeSaver()
    {
        // Tries a rewarded video first, then an interstitial. If neither is ready, it restarts at
        // once with no ad.
        if (AdManager.IsRewardedVideoReady("rewarded_video"))
        {
            // Records where the ad came from, before it is shown.
            PlayerPrefs.SetString("AdZone", "lifesaver");
            AdManager.ShowRewardVideo("rewarded_video");
        }
        else if (AdManager.IsInterstitialReady("interstitial"))
        {
            PlayerPrefs.SetString("AdZone", "lifesaver");
            AdManager.ShowInterstitial("interstitial");
        }
        else
        {
            RestartFromAd();
        }
    }

    public void RestartFromAd()
    {
        buttonPanel.SetActive(true);
        camScript.ResetCamera();
        SaveContain.SetActive(false);
        // Resets shots and the finish flag so the LateUpdate check can fire again. hasFailed stays
        // true, so the next failure is final.
        BallBehaviour.noOfHits = 0;
        finishIsActive = false;
        FailOff();
    }

    public void KeepStars()
    {
        // Credits the current prize. Example: at the start prizeInt is 200, so 200 stars are
        // credited and the same 200 go to the weekly statistic.
        StoreManager.instance.CreditBalance("Stars", prizeInt);
        int total = StoreManager.instance.Stars;

        UpdateData(prizeInt);

        Analytics.CustomEvent("KeepStars", new Dictionary<string, object>
        {
                    { "Streak", streakInt },
                    { "Type", "3Star" }
        });

        totalStarText.text = total.ToString();
        prizeIntText[1].text = "0";
        // The short delay lets the updated total show before the retry popup opens.
        StartCoroutine(LoadMenuOption());
    }

    IEnumerator LoadMenuOption()
    {
        yield return new WaitForSeconds(0.4f);

        LoadMainMenu();
    }

    /// <summary>
    /// Sends nothing unless logged in. The global statistic gets the stored TotalStars value plus
    /// this prize; the weekly one gets the prize alone.
    /// </summary>
    private void UpdateData(int levelData)
    {
        if (!PlayFabClientAPI.IsClientLoggedIn())
        {
            return;
        }

        int total = PlayerPrefs.GetInt("TotalStars") + levelData;

        Dictionary<string, int> newData = new Dictionary<string, int>
        {
            {LeaderboardInfo.GLOBAL_LEADERBOARD, total},
            {LeaderboardInfo.WEEKLY_LEADERBOARD, levelData }
        };

        PlayFabManager.UpdateUserStatistics(newData);
    }

    void LoadMainMenu()
    {
        PopUpWindow.Info info = new PopUpWindow.Info
        {
            description = "Would You like to start your streak over?",
            title = "Retry?",
            type = PopUpWindow.Type.yesNo
        };

        // Show popup window
        PopUpsManger.Instance.ShowPopUp(info, result =>
        {
            // Check which button was pressed
            if (result == PopUpWindow.Result.yes)
            {
                // Restarting the streak costs 50 stars and reloads the current scene; choosing no
                // goes to the main menu.
                StoreManager.instance.DebitBalance("Stars", 50);
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                Analytics.CustomEvent("RestartStreak");
            }
            else
            {
                // Cancel
                SceneManager.LoadScene("MainMenu");
            }
        });
    }

    public void MenuToMainMenu()
    {
        PopUpWindow.Info info = new PopUpWindow.Info
        {
            description = "You will lose your entry fee if you do not complete the stage. Would you still like to leave?",
            title = "Leaving?",
            type = PopUpWindow.Type.yesNo
        };

        // Show popup window
        PopUpsManger.Instance.ShowPopUp(info, result =>
        {
            // Check which button was pressed
            if (result == PopUpWindow.Result.yes)
            {
                SceneManager.LoadScene("MainMenu");
            }
        });
    }

    public void CallMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void KeepGoing()
    {
        NextStage();
    }

    void NextStage()
    {
        // Uses the same index as GameOver, so the prize shown on the finish panel becomes the
        // prize for the next stage.
        prizeInt = stageAmountInts.winAmount[streakInt + 2];

        foreach (Text text in prizeIntText)
        {
            text.text = prizeInt.ToString();
        }


        finishGO.SetActive(false);
        _finishLeader.SetActive(false);
        StarChallengeControl.Instance.LoadNextLevel();
    }
    public void RestartNextLevel()
    {
        // The limit is read again because the next level can have a different par.
        levelPar = (Level.Instance.par) - 1;
        levelParText.text = levelPar.ToString();
        BallBehaviour.noOfHits = 0;
        buttonPanel.SetActive(true);
        ballScript.RepositionToStartingPoint();
        ballScript.StopBall();
        currencyContain.SetActive(false);
        scoreTextContain.SetActive(true);
        finishIsActive = false;
        camScript.ResetCamera();
    }
    public void RetryFromFail()
    {
        // Reloads only with at least 100 stars. With fewer, it shows a waiting popup and opens the
        // star shop after two seconds.
        if (StoreManager.instance.Stars >= 100)
        {
            ReloadLevel();
        }
        else
        {
            PopUpWindow.Info info = new PopUpWindow.Info
            {
                description = "One Second While We loading the Store",
                title = "Out of Stars?",
                type = PopUpWindow.Type.none
            };

            // Show popup window
            PopUpsManger.Instance.ShowPopUp(info, result =>
            {
            });
            StartCoroutine(FailToStore());
        }
    }
    public void RetryFromMenu()
    {
        PopUpWindow.Info info = new PopUpWindow.Info
        {
            description = "Would You like to start your streak over? You will lose your entry free.",
            title = "Retry?",
            type = PopUpWindow.Type.yesNo
        };

        // Show popup window
        PopUpsManger.Instance.ShowPopUp(info, result =>
        {
            // Check which button was pressed
            if (result == PopUpWindow.Result.yes)
            {
                RetryFromFail();
            }
        });
    }

    void ReloadLevel()
    {
        Analytics.CustomEvent("RestartStreak");
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// After two seconds it refreshes the star total, opens the star tab, and closes the waiting
    /// popup opened by RetryFromFail.
    /// </summary>
    IEnumerator FailToStore()
    {
        yield return new WaitForSeconds(2f);
        totalStarText.text = StoreManager.instance.Stars.ToString();
        StarShop();

        PopUpsManger.Instance.HidePopUp();
    }

    public void StarShop()
    {
        // Tab 0 is the star tab and tab 1 the booster tab, as used by StarShop and BoosterShop.
        _shopPanel.ShowMainShopWindow();
        ShopPanel.Instance.SwitchTab(0);
    }
    public void BoosterShop()
    {
        _shopPanel.ShowMainShopWindow();
        ShopPanel.Instance.SwitchTab(1);
    }
    public void KillShop()
    {
        // Ignored while a result panel is active, so closing the shop does not hide the result's
        // currency view.
        if (finishIsActive == true)
        {
            return;
        }
        currencyContain.SetActive(false);
        scoreTextContain.SetActive(true);
    }



    #region Bird's Eye
    /// <summary>
    /// birdButton[0] turns the overhead view on and birdButton[1] turns it off; only one is visible
    /// at a time.
    /// </summary>
    public void BirdEyeOn()
    {
        buttonPanel.SetActive(false);
        birdButton[0].SetActive(false);
        birdButton[1].SetActive(true);
        skyCam.SetActive(true);
    }
    public void BirdEyeOff()
    {
        skyCam.SetActive(false);
        birdButton[1].SetActive(false);
        birdButton[0].SetActive(true);
        buttonPanel.SetActive(true);
    }

    #endregion


}
