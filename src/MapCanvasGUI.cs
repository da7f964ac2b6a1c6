/*
 * Runs the level map screen. On start it shows the booster count, loads saved scores and sets each
 * level's stars and lock state. Tapping a level either spends a life and opens the level
 * leaderboard or, with no lives left, switches to the lives shop. Several entry points open the
 * shared shop panel on a tab, and the isMainShop flag decides whether a back press returns to the
 * shop list or closes the shop back to the map. RateFill refills lives through Appodeal ads or
 * directly, and after a few uses asks the player to rate the game.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ExaGames.Common;
using DG.Tweening;
using AppodealAds.Unity.Api;

public class MapCanvasGUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in the constructor rather than Awake, so it points to whichever instance was
    /// constructed last.
    /// </summary>
    public static MapCanvasGUI Instance;

    public LivesManager LivesManager;

    [SerializeField]
    private GameObject _greyWindow;
    [SerializeField]
    private GameObject _loadingWindow;

    public GameObject storePanel;

    public GameObject mapObject;

    public GameObject infiniteBoosterImage;

    public GameObject topPanel;
    public Text boosterText;


    public ShopPanel shopPanel;

    /// <summary>
    /// Set when a level or the free star window opens. Cleared by BackToMap and
    /// CloseFreeStarWindow.
    /// </summary>
    public bool levelButtonActive = false;

    private string levToLoad;

    /// <summary>
    /// True while the shop shows its main list. Each tab entry clears it, so the next back press
    /// returns to the list.
    /// </summary>
    public bool isMainShop = false;
    public MapCanvasGUI()
    {
        Instance = this;
    }

    private void Start()
    {
        UpdateText();
        // Saved scores go onto the map first; a level is open once the one before it has stars.
        PrefToMap.UpdateScore();
        var progress = new PlayerPrefsMapProgressManager();
        foreach (MapLevelUI level in FindObjectsOfType<MapLevelUI>())
            level.UpdateState(progress.LoadLevelStarsCount(level.levelNumber), level.levelNumber > 1 && progress.LoadLevelStarsCount(level.levelNumber - 1) == 0);
    }

    public void OnIconActivate()
    {
        // The UnlimitedLives pref only has to exist; its value is not read. With no lives and no
        // such key, the map is hidden and the lives shop opens.
        if (LivesManager.Lives > 0 || PlayerPrefs.HasKey("UnlimitedLives"))
        {
            levelButtonActive = true;

            LoadingLevel();
        }
        else
        {
            mapObject.SetActive(false);
            LoadStorePanel();
        }
    }

    public void LockPanel()
    {
        PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info()
        {
            title = "Locked",
            description = "Finish the level before this one to open it.",
            type = PopUpWindow.Type.ok
        }, null);
    }

    private void LoadStorePanel()
    {
        AudioController.Play("RefillLives");
        storePanel.SetActive(true);

        LivesShop(true);
    }

    public void LoadingLevel()
    {
        _greyWindow.SetActive(true);
        MatchInfo.LastMultiplayerType = MatchInfo.MultiplayerType.singlePlayer;
        // Unlimited lives skips ConsumeLife. Otherwise the leaderboard opens only if a life could
        // be consumed, and the grey window stays on either way.
        if (PlayerPrefs.HasKey("UnlimitedLives"))
        {
            LevelLeaderboard.Instance.ShowLeaderboard();
            return;
        }

        if (LivesManager.ConsumeLife())
        {
            LevelLeaderboard.Instance.ShowLeaderboard();
        }

        print("level loading");
    }


    public void UpdateText()
    {
        // Unlimited boosters depend only on the pref existing, and show an icon in place of the
        // count.
        if (PlayerPrefs.HasKey("UnlimitedBoosters"))
        {
            boosterText.text = string.Empty;
            infiniteBoosterImage.SetActive(true);
        }
        else
            boosterText.text = StoreManager.instance.Boosters.ToString();
    }

    public void MainMenu()
    {
        SceneManager.LoadSceneAsync("MainMenu");
    }

    /// <summary>
    /// Like the other tab entries, StarShop clears isMainShop, so the first back press returns to
    /// the main shop list.
    /// </summary>
    public void StarShop(bool state)
    {
        isMainShop = false;
        shopPanel.ShowMainShopWindow(state);
        ShowShop("Stars");
    }

    public void BoosterShop(bool state)
    {
        isMainShop = false;
        shopPanel.ShowMainShopWindow(state);
        ShowShop("Booster");
    }

    public void LivesShop(bool state)
    {
        isMainShop = false;
        shopPanel.ShowMainShopWindow(state);
        ShowShop("Lives");
    }

    public void MainShop()
    {
        mapObject.SetActive(false);
        isMainShop = true;
        shopPanel.ShowMainShopWindow(true);
    }

    public void ShowShopWindowPressed(bool state)
    {
        // From a tab, a back press returns to the main list and sets the flag. From the main list,
        // it hides the loading window and closes the shop to show the map.
        if (!isMainShop)
        {
            isMainShop = true;
            ShopPanel.Instance.ClosePanels();
        }
        else
        {
            _loadingWindow.SetActive(false);
            mapObject.SetActive(true);
            shopPanel.ShowMainShopWindow(false);
        }
    }

    public void ShopWindowToFree(bool state)
    {
        // Leaves any open tab first, then always closes the shop and opens the free star window
        // over the map.
        if (!isMainShop)
        {
            isMainShop = true;
            ShopPanel.Instance.ClosePanels();
        }
        shopPanel.ShowMainShopWindow(false);
        FreeStarWindow();
    }

    public void FreeStarWindow()
    {
        levelButtonActive = true;
        mapObject.SetActive(true);
        _loadingWindow.SetActive(true);
        // The window animates with the DOTween id "FreePanelIn", and CloseFreeStarWindow rewinds
        // that same id to its start.
        DOTween.Play("FreePanelIn");
    }

    public void CloseFreeStarWindow()
    {
        levelButtonActive = false;
        _loadingWindow.SetActive(false);
        DOTween.Rewind("FreePanelIn", true);
    }

    private void ShowShop(string type)
    {
        mapObject.SetActive(false);
        // Maps a tab name to an index: Stars 0, Booster 1, Lives 2, Balls 3, Lazer 4. Any other
        // name only hides the map.
        if (type == "Stars")
            ShopPanel.Instance.SwitchTab(0);
        else if (type == "Booster")
            ShopPanel.Instance.SwitchTab(1);
        else if (type == "Lives")
            ShopPanel.Instance.SwitchTab(2);
        else if (type == "Balls")
            ShopPanel.Instance.SwitchTab(3);
        else if (type == "Lazer")
            ShopPanel.Instance.SwitchTab(4);
    }


    public void BackToMap()
    {
        levelButtonActive = false;
        _greyWindow.SetActive(false);
        // Undoes what LoadingLevel set up: clears the level flag, hides the grey window and undoes
        // the leaderboard.
        LevelLeaderboard.Instance.UndoGameLeaderboard();
    }

    public void RateFill()
    {
        // Both prefs read as 0 when unset, so a new player counts as unrated with a count of 0.
        var hasRated =  PlayerPrefs.GetInt("hasRate");
        var rateNum = PlayerPrefs.GetInt("rateNumber");
        if (hasRated != 1)
        {
            // Counts 0 through 3 give four ad-based refills, each one raising the count. From the
            // fifth call on, lives are filled directly and the rate prompt appears each time,
            // until the player answers yes.
            if (rateNum <= 3)
            {
                if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
                {
                    // Stores "Lives" under a pref key before showing the ad. If neither a rewarded
                    // video nor an interstitial is loaded, lives are filled at once instead.
                    PlayerPrefs.SetString("VungleType", "Lives");
                    Appodeal.show(Appodeal.REWARDED_VIDEO);
                }
                else if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
                {
                    PlayerPrefs.SetString("VungleType", "Lives");
                    Appodeal.show(Appodeal.INTERSTITIAL);
                }
                else
                {
                    LivesManager.FillLives();
                }
                rateNum++;
                PlayerPrefs.SetInt("rateNumber", rateNum);
                print(rateNum + " is the rate nubmer");
            }
            else
            {
                LivesManager.FillLives();
                PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info()
                {
                    description = "Here is a full tank of Lives. Can you take a second and rate our fun little golf game?",
                    title = "Free Lives",
                    type = PopUpWindow.Type.yesNo
                }, (result) =>
                {
                    if (result == PopUpWindow.Result.yes)
                    {
                        PlayerPrefs.SetInt("hasRate", 1);
                        Application.OpenURL("market://details?id=com.example.golfgame");
                    }
                }
                );
            }
            
        }
        else
        {
            // Once the player has rated, every call takes the ad path, without counting or
            // prompting.
            if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
            {
                PlayerPrefs.SetString("VungleType", "Lives");
                Appodeal.show(Appodeal.REWARDED_VIDEO);
            }
            else if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
            {
                PlayerPrefs.SetString("VungleType", "Lives");
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
            else
            {
                LivesManager.FillLives();
            }
        }
    }
}
