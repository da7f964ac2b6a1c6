/*
 * Drives the main menu scene: its containers, the single player, one-versus-one and tournament
 * entry points, the shop tabs, settings and some one-time rewards. Single player loads the map
 * scene. The two online modes first pass an internet check and a PlayFab login, and multiButton
 * re-enters from the login callback once the session exists. Match buttons write a random unused
 * level of the chosen type into MatchInfo before loading the match scene. Most windows hide the
 * menu through ShowMainMenu when they open and restore it when they close.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using ExaGames.Common;
using System;
using ExitGames.Client.Photon;
using UnityEngine.Purchasing;
using System.Net;
using PlayFab.ClientModels;

public class MainMenu : MonoBehaviour {

    /// <summary>
    /// The integer values match the mode number the UI passes to playButton.
    /// </summary>
    public enum GameMode
    {
        Singlepalyer  = 1,
        Multiplayer   = 2,
        Tournament    = 3
    }

    /// <summary>
    /// Assigned when the component is constructed, ahead of its Awake and Start.
    /// </summary>
    public static MainMenu Instance;
    public LivesManager LivesManager;
    public GameObject ButtonCenterContain;
    public GameObject TopCenterContainer;
    public GameObject BottomLeftContainer;
    public GameObject LevelUpContainer;
    public GameObject MultiplayerContainer;
    public GameObject TournamentContainer;
    public GameObject SettingsContainer;
    public GameObject ShopButtonContainer;
    public GameObject infiniteBoosterImage;
    public ShopPanel shopPanel;
    [SerializeField]  private GameObject logo;
    public GameObject loadingPanel;
    /// <summary>
    /// Set once an online mode's container opens and cleared in BackToMenu. Closing the shop reads
    /// it to keep the menu hidden during online modes.
    /// </summary>
    bool isMultiplayer;
    public TMPro.TextMeshProUGUI starText, boosterText;
    /// <summary>
    /// Counts presses for SettingStars.
    /// </summary>
    int clickNumber;
    /// <summary>
    /// True while the shop shows its main window rather than one specific tab.
    /// </summary>
    public bool isMainShop;
    public GameMode currentMode;

    public MainMenu()
    {
        Instance = this;
    }

    void Start ()
    {
        // CheckUpdate may grant balances and lives, and it calls UpdateText itself when it does.
        UpdateText();
        CheckUpdate();
        clickNumber = 0;


    }




    /// <summary>
    /// Returns true when no PlayFab session exists and a login has just been started, so the caller
    /// must wait for the login callback. Returns false when a session is already present.
    /// </summary>
    public bool NeedLogin()
    {
        if (!PlayFab.PlayFabClientAPI.IsClientLoggedIn())
        {
            PlayFabManager.instance.Login();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Any exception while opening a request to a fixed web address counts as no connection and
    /// shows an OK popup. With needCallback set, pressing OK brings the menu back, since callers
    /// hide it first.
    /// </summary>
    public bool CheckForInternetConnection(bool needCallback)
    {
        try
        {
            using (var client = new WebClient())
            using (client.OpenRead("http://www.google.com"))
            {
                return true;
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);

            if (needCallback)
            {
                PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
                {
                    title = "Internet!",
                    description = "Check your internet connection!",
                    type = PopUpWindow.Type.ok
                }, result => { ShowMainMenu(true); });
            }

            else
            {
                PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
                {
                    title = "Internet!",
                    description = "Check your internet connection!",
                    type = PopUpWindow.Type.ok
                }, null);
            }

            return false;
        }
    }
    public void playButton(int mode)
    {
        currentMode = (GameMode)mode;
        // The menu is hidden and a Facebook-based PlayFab login is attempted before either branch
        // runs.
        ShowMainMenu(false);

        PlayFabManager.instance.LoginWithFBIfPossible();
        if(currentMode == GameMode.Singlepalyer) 
        {
            AudioController.Play("Slide");
            LoadMap();
           
        }
        else
        {
            DOTween.Play("MainScroll");
            AudioController.Play("Slide");
            multiButton(true);
        }

    }

    private void LoadMap()
    {
        // The loading panel covers the screen while the map scene loads in the background.
        loadingPanel.SetActive(true);
        SceneManager.LoadSceneAsync("Map");
    }

    public void ShowMainMenu( bool state)
    {
        ButtonCenterContain.SetActive(state);
        TopCenterContainer.SetActive(state);
        BottomLeftContainer.SetActive(state);
        LevelUpContainer.SetActive(state);
        logo.SetActive( state );
    }

    /// <summary>
    /// The chat window closed over the menu: the menu comes back.
    /// </summary>
    public void RaiseChat()
    {
        ShowMainMenu(true);
    }

    /// <summary>
    /// The chat (or a match launched from it) covers the menu: the menu hides.
    /// </summary>
    public void LowerChat()
    {
        ShowMainMenu(false);
    }

    public void MenuBack()
    {
        StartCoroutine(BackToMenu());
    }

    /// <summary>
    /// Tweens are rewound and the current mode's container is hidden before the short wait; then
    /// the menu returns.
    /// </summary>
    System.Collections.IEnumerator BackToMenu()
    {
        DOTween.Rewind("BackButton");
        DOTween.Rewind("SettingButtons");
        DOTween.Rewind("MainScroll");
        if (currentMode == GameMode.Tournament)
        {
            TournamentContainer.SetActive(false);
        }
        else if (currentMode == GameMode.Multiplayer)
        {
            MultiplayerContainer.SetActive(false);
        }
        
        isMultiplayer = false;
        yield return new WaitForSeconds(0.1f);
        ShowMainMenu(true);
    }

    /// <summary>
    /// The flag argument is not read. While a login is pending, this method subscribes itself to
    /// onLoginCallback and shows a popup without buttons. On the next call, after login, that popup
    /// is hidden and the container for currentMode opens.
    /// </summary>
    public void multiButton(bool flag)
    {
        PlayFabManager.onLoginCallback -= multiButton; // a login it waited for calls it once
        if(!CheckForInternetConnection(true))
           return;
        if (NeedLogin())
        {
            PlayFabManager.onLoginCallback += multiButton;
            PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
            {
                description = "Logging in...",
                title = "Please Wait",
                type = PopUpWindow.Type.none
            }, null);
            return;
        }

        PopUpsManger.Instance.HidePopUp();
        isMultiplayer = true;
         // Only the two online modes open a container; any other mode just sets isMultiplayer.
         if (currentMode == GameMode.Multiplayer)
        {
            MultiplayerContainer.SetActive(true);
            DOTween.Play("BackButton");
            DOTween.Play("SettingButtons");
            DOTween.Play("HeadUpScroll");
            MatchInfo.LastMultiplayerType = MatchInfo.MultiplayerType.oneVsOne;
        }
        else if (currentMode == GameMode.Tournament)
        {
            TournamentContainer.SetActive(true);
            DOTween.Play("BackButton");
            DOTween.Play("SettingButtons");
            DOTween.Play("HeadUpScroll");
            MatchInfo.LastMultiplayerType = MatchInfo.MultiplayerType.tournament;
            MatchInfo.CurrentTournamentStage = MatchInfo.TournamentStage.START;
        }
    }

    /// <summary>
    /// A match type picked in the multiplayer container: a random level of it, against a player who picked the same.
    /// </summary>
    public void PlayOneVsOne(int matchTypeId)
    {
        PickMatch(matchTypeId);
        SceneManager.LoadSceneAsync("MultiplayerMatchMode");
    }

    /// <summary>
    /// A tournament type picked in the tournament container: its lobby; the stage matches are played on a level of it.
    /// </summary>
    public void PlayTournament(int matchTypeId)
    {
        PickMatch(matchTypeId);
        SceneManager.LoadSceneAsync(SceneInfo.TournamentModeSceneIndex);
    }

    /// <summary>
    /// The level is picked before ClearInfo and the new values are written after it, so clearing
    /// never erases them.
    /// </summary>
    void PickMatch(int matchTypeId)
    {
        LevelToLoad level = MatchInfo.GetMatch(matchTypeId).GetRandomUnusedLevel();
        MatchInfo.ClearInfo();
        BoostersInfo.ClearInfo();
        MatchInfo.LastMatchTypeId = matchTypeId;
        MatchInfo.LastLevelLocation = level.location;
        MatchInfo.LastLevelNumber = level.levelString;
    }

    public void MainShop()
    {
        ShowMainMenu(false);
        isMainShop = true;
        shopPanel.ShowMainShopWindow(true);


    }

    /// <summary>
    /// The state argument is not read; the shop always opens.
    /// </summary>
    public void StarShop( bool state = true )
    {
        isMainShop = false;
        shopPanel.ShowMainShopWindow(true);
        ShowMainMenu(false);
        ShowShop("Stars");
    }

    public void BoosterShop(bool state)
    {
        isMainShop = false;
        shopPanel.ShowMainShopWindow(state);
        ShowMainMenu(!state);
        ShowShop("Booster");
    }

    public void LivesShop(bool state)
    {
        isMainShop = false;
        shopPanel.ShowMainShopWindow(state);
        ShowMainMenu(!state);
        ShowShop("Lives");
    }

    /// <summary>
    /// Pressed while a tab is shown, it returns to the shop's main view; pressed from the main
    /// view, it closes the shop. The menu is restored only outside online modes, where just the
    /// bottom-left container is hidden again.
    /// </summary>
    public void ShowShopWindowPressed(bool state)
    {
        if (!isMainShop)
        {
            isMainShop = true;
            ShopPanel.Instance.ClosePanels();
        }

        else
        {
            shopPanel.ShowMainShopWindow(false);
            loadingPanel.SetActive(false);
            if(isMultiplayer){
                BottomLeftContainer.SetActive(false);
            }else{
                ShowMainMenu(!state);
            }
            

        }
    }

    /// <summary>
    /// Closes the shop fully in a single call, whichever view it was in, then opens the free-star
    /// panel.
    /// </summary>
    public void ShopWindowToFree(bool state)
    {
        if (!isMainShop)
        {
            isMainShop = true;
            ShopPanel.Instance.ClosePanels();
        }
        shopPanel.ShowMainShopWindow(false);
        if (isMultiplayer)
        {
            BottomLeftContainer.SetActive(false);
        }
        else
        {
            ShowMainMenu(!state);
        }

        FreeStarWindow();
    }

    public void FreeStarWindow()
    {
        loadingPanel.SetActive(true);
        DOTween.Play("FreePanelIn");
    }
    public void CloseFreeStarWindow()
    {
        loadingPanel.SetActive(false);
        DOTween.Rewind("FreePanelIn");
    }

    /// <summary>
    /// Maps a shop name to tab index 0 to 4; an unknown name leaves the current tab.
    /// </summary>
    void ShowShop(string type)
    {
        if (type == "Stars")
        {
            ShopPanel.Instance.SwitchTab(0);

        }
        else if (type == "Booster")
        {
            ShopPanel.Instance.SwitchTab(1);
        }
        else if (type == "Lives")
        {
            ShopPanel.Instance.SwitchTab(2);
        }
        else if (type == "Balls")
        {
            ShopPanel.Instance.SwitchTab(3);
        }
        else if (type == "Lazer")
        {
            ShopPanel.Instance.SwitchTab(4);
        }

    }


    public void UpdateText()
    {
        starText.text = StoreManager.instance.Stars.ToString();

        if (PlayerPrefs.HasKey("UnlimitedBoosters"))
        {
            boosterText.text = string.Empty;
            infiniteBoosterImage.SetActive(true);
        }

        else
        {
            boosterText.text = StoreManager.instance.Boosters.ToString();
        }
    }

    public void CallSettings()
    {
        DOTween.Play("TopLeftContain");
        SettingsContainer.SetActive(true);
    }

    public void KillSettings()
    {
        SettingPanel.instance.ExitSound();
        DOTween.Rewind("TopLeftContain");
        SettingsContainer.SetActive(false);
    }

    public void RateFill()
    {
        // Lives are filled before the player answers, so they are given whether or not the review
        // is accepted. Only a yes sets "hasRate" and opens the store page.
        LivesManager.FillLives();
        PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
        {
            description = "Here is a full tank of Lives. Can you take a second to review our fun little golf game?",
            title = "Free Lives",
            type = PopUpWindow.Type.yesNo
        }, result=>
        {
            if (result == PopUpWindow.Result.yes)
            {
                PlayerPrefs.SetInt("hasRate",1);
                Application.OpenURL("market://details?id=com.example.minigolf");
            }
        });
    }
    

    public void SettingStars()
    {
        // The first nine calls only count. The tenth and later calls credit 50000 stars once,
        // guarded by the "StarsGiven" key.
        if(clickNumber<9)
        {
            clickNumber++;
            print(clickNumber);

        }else if(!PlayerPrefs.HasKey("StarsGiven"))
        {
            StoreManager.instance.CreditBalance("Stars", 50000);
            PlayerPrefs.SetInt("StarsGiven",1);
            UpdateText();
        }
    }

    //reward giving playerprefs new update
	void CheckUpdate(){
		// Runs only while the "addStar" key is absent. That key is written last, after the level
		// par preferences, stars, boosters and lives have been granted.
		if(!PlayerPrefs.HasKey("addStar")){
			LevelParPlayerPref.SetPlayerPrefs();
			StoreManager.instance.CreditBalance("Stars",250);
			StoreManager.instance.CreditBalance("Boosters",10);
			LivesManager.FillLives();
			UpdateText();
			PlayerPrefs.SetInt("addStar",1);
		}
	}

    public void RetroGolf() {
        Application.OpenURL("http://link.example/games");
    }
    
    public void CallFacebook()
    {
        // Without a Facebook session the press logs in; a later press sends an invite.
        if (!FacebookController.Instance.IsLoggedIn)
            FacebookController.Instance.Login();
        else
            FacebookController.Instance.InviteFriend();
    }
}
