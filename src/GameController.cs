/*
 * Runs the HUD for a single golf hole: Start reads the level's par from Level.Instance, Update
 * shows the shot and booster counts each frame, and the result is decided when gameOver is called
 * or when the par-2 check in LateUpdate fires. A success awards one to three stars through
 * StoreManager and LevelsMap; any other result opens the fail panel through Failed. The retry,
 * next-level and pass buttons share one ad gate driven by the noads and cbAdTrigger preferences.
 * The shop helpers open the numbers panel and pick a ShopPanel tab by name.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using ExaGames.Common;
using AppodealAds.Unity.Api;


public class GameController : MonoBehaviour
{
	public static GameController Instance;

	public GameObject[] guiObjects;
	public LivesManager LivesManager;
	/// <summary>
	/// Exponential moving average of frame time, updated in Update.
	/// </summary>
	float deltaTime = 0.0f;
	public bool birdIsActive;
	public GameObject birdButton;
	public GameObject numbersPanel;
	public Image soundButtonSprite;
	public Sprite SoundOnSprite;
	public Sprite SoundOffSprite;
	public Image failButtonSprite;
	/// <summary>
	/// True unless the failSound preference is 1; set in CheckSound and toggled by failSounder.
	/// </summary>
	private bool failSoundActive;
	public GameObject menuObject;
    public bool menuIsActive;
    public bool finishIsActive;
    public bool FailIsActive;
    public GameObject finishGO;
    public Text nextLevel;
    public Text nextHole;
    public GameObject failGO;
    public GameObject skyCam;
    public GameObject[] infiniteBoosterImage;
	/// <summary>
	/// Raw par from the level, used for scoring; levelPar holds the displayed value, which differs
	/// for pars below 3.
	/// </summary>
	private int parOfLevel;
	private int levelPar;
	public Text starReceivedText;
	public Text failLivesText;
	public Text minusOneText;
    public Text bestText;
	public Text starText;
	public Text boosterText;
	[SerializeField] Text inGameboosterText;
	public int levelNumber;



	/// <summary>
	/// Persisted count of ad-free scene loads; once it reaches 4, the next load offers an
	/// interstitial instead.
	/// </summary>
	int cbTrigger;
	/// <summary>
	/// 1 when the noads preference is set, which skips the ads on retry, next level and pass.
	/// </summary>
	int showAds;



	public Text shotTextMesh;
	public Text parTextMesh;

    public bool isMainShop;
    public ShopPanel shopPanel;


    /// <summary>
    /// Sets the static Instance when the component is constructed, before Awake runs.
    /// </summary>
    public GameController()
    {
        Instance = this;
    }


    void Awake()
    { 
		finishIsActive = false;
		menuIsActive = false;
		FailIsActive = false;
		birdIsActive = false;
    }


    void Start()
    {
        skyCam.SetActive(false);
        levelPar = Level.Instance.par;
        parOfLevel = Level.Instance.par;
        // Par 3 and up is shown as is; lower pars show one less, so a par-2 hole displays 1.
        if (levelPar >= 3)
        {
            parTextMesh.text = levelPar.ToString();
        }
        else
        {
            levelPar = levelPar - 1;
            parTextMesh.text = levelPar.ToString();
        }
		nextLevel.text = Level.Instance.nextLevel;
		nextHole.text = "Hole " + Level.Instance.nextHole;
		bestText.text = PlayerPrefs.GetInt(Level.Instance.levName + "Score").ToString();
		// Missing keys read as 0, so cbTrigger starts at 0 and ads stay enabled by default.
		cbTrigger = PlayerPrefs.GetInt ("cbAdTrigger");
		showAds = PlayerPrefs.GetInt ("noads");
		levelNumber = PlayerPrefs.GetInt("LevelInt");
		CheckSound();
		UpdateText();
		// With unlimited boosters the counters are blanked and the infinity images are shown
		// instead.
		if(PlayerPrefs.HasKey("UnlimitedBoosters")){
			boosterText.text = string.Empty;
			inGameboosterText.text = string.Empty;
			for (int i = 0; i < infiniteBoosterImage.Length; i++)
			{
				infiniteBoosterImage[i].SetActive(true);
			}
		}
    }


	void Update()
	{ 
        shotTextMesh.text = BallBehaviour.noOfHits.ToString();

		// Moves 10% of the way toward the current frame time each frame; for example, 0.02 with a
		// 0.03 frame becomes 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		// Returning early keeps the booster counters blank, as Start left them, when boosters are
		// unlimited.
		if(PlayerPrefs.HasKey("UnlimitedBoosters")){
			return;
		}else{
			boosterText.text = StoreManager.instance.Boosters.ToString();
			inGameboosterText.text = StoreManager.instance.Boosters.ToString();
		}
	}
	void LateUpdate()
	{
		// Par-2 holes must be holed in one: once the first shot has stopped without a finish, the
		// hole fails. The flag is set before Failed so this fires once.
		if (parOfLevel == 2 && BallBehaviour.noOfHits == 1 && BallBehaviour.zeroVelocity && !FailIsActive && !finishIsActive)
		{
			FailIsActive = true;
			Failed();
		}
	}


    public void gameOver()
    {
        for (int i = 0; i < guiObjects.Length; i++)
        {
            guiObjects[i].SetActive(false);
        }
        birdButton.SetActive(false);
        menuObject.SetActive(false);
        // Guards against repeat calls, so stars and scores are granted only once per hole.
        if (!finishIsActive)
        {
            finishIsActive = true;
			int shotAmount = BallBehaviour.noOfHits;
            // Success needs fewer than par+2 shots; with par 4, 3 shots give 3 stars, 4 give 2, 5
            // give 1 and 6 fail.
            if (shotAmount < (parOfLevel + 2))
            {
                finishGO.SetActive(true);
                DG.Tweening.DOTween.Play("numberPanel");
                DG.Tweening.DOTween.Play("StarBG");
                DG.Tweening.DOTween.Play("StarOne");
                if (shotAmount == parOfLevel)
                {
                    StoreManager.instance.CreditBalance("Stars", 2);
                    LevelsMap.CompleteLevel(levelNumber, 2);
                    starReceivedText.text = "+2";
                    DG.Tweening.DOTween.Play("StarTwo");
                }
                else if (shotAmount < parOfLevel)
                {
                    StoreManager.instance.CreditBalance("Stars", 3);
                    LevelsMap.CompleteLevel(levelNumber, 3);
                    starReceivedText.text = "+3";
                    DG.Tweening.DOTween.Play("StarTwo");
                    DG.Tweening.DOTween.Play("StarThree");
                }
                else if (shotAmount == (parOfLevel + 1))
                {
                    StoreManager.instance.CreditBalance("Stars", 1);
                    LevelsMap.CompleteLevel(levelNumber, 1);
                    starReceivedText.text = "+1";
                }

                if (FacebookController.Instance.IsLoggedIn && PlayFabClientAPI.IsClientLoggedIn())
                {
                    // FB logged in and PF logged in, update leaderboard using level number and shot amount
                    PlayFabManager.instance.UpdateLevelLeaderboard(levelNumber, shotAmount, (int)Time.timeSinceLevelLoad);
                }
                // The best score is the lowest shot count, stored per level under the level name
                // plus Score.
                if (!PlayerPrefs.HasKey(Level.Instance.levName + "Score") || shotAmount < PlayerPrefs.GetInt(Level.Instance.levName + "Score"))
                    PlayerPrefs.SetInt(Level.Instance.levName + "Score", shotAmount);
                UpdateText();
                numbersPanel.SetActive(true);

                // Par-2 successes are recorded as a hole in one.
                if (parOfLevel == 2)
                {
                    UserInfo.PlayerData.UpdateHoleInOne();
                }
            }
            else
            {
                // too many shots for the par
                Failed();
            }

        }
    }



    /// <summary>
    /// Grants one life along with the first-star sound, then shows the in-game leaderboard.
    /// </summary>
    public void StarSound1()
    {
        LivesManager.GiveOneLife();
        AudioController.Play("Star1");

        // show in game leaderboard
        LevelLeaderboard.Instance.InGameLeaderboard();
    }



    public void StarSound2()
    {
		AudioController.Play("Star2");
       
    }



    public void StarSound3()
    {AudioController.Play("Star3");
     
    }



    private void Failed()
    {

        BallBehaviour.zeroVelocity = false;
		UpdateText();
		UpdateLivesText();
        birdButton.SetActive(false);
        menuObject.SetActive(false);

        for (int i = 0; i < guiObjects.Length; i++)
        {
            guiObjects[i].SetActive(false);
        }

		// The fail sound plays after a one-second delay, and only while the fail-sound toggle is
		// on.
		if(failSoundActive){	
			StartCoroutine (FailureAudio());
		}

        failGO.SetActive(true);
        numbersPanel.SetActive(true);
        DG.Tweening.DOTween.Play("numberPanel");
    }

	IEnumerator FailureAudio()
	{
		yield return new WaitForSeconds(1f);
		AudioController.Play("Fail");
	}



    public void retryLevelButton()
    {
	    // Unlimited lives reload the hole without spending a life or checking ads.
	    if(PlayerPrefs.HasKey("UnlimitedLives")){
			SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
	    }else{
			// With no lives left the lives shop opens instead; if ConsumeLife returns false,
			// nothing further happens.
			if(LivesManager.Lives > 0){
				if(LivesManager.ConsumeLife())
				{
					if(showAds != 1)
					{
						// Below 4 the counter rises and the hole reloads; at 4 or more a loaded
						// interstitial is shown in place of the reload, and VungleType records
						// that a retry asked for it.
						if(cbTrigger <4)
						{
							cbTrigger++;
								PlayerPrefs.SetInt("cbAdTrigger", cbTrigger);
								SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
						}
						else
						{
							if(Appodeal.isLoaded(Appodeal.INTERSTITIAL))
							{
								PlayerPrefs.SetString("VungleType", "Retry");
								Appodeal.show(Appodeal.INTERSTITIAL);
							}
							else
							{
								SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
							}
						}
					}
					else
					{
						SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
					}
				}
			}else{
				LivesShop(true);
			}
	    }

    }



    /// <summary>
    /// Uses the same ad gate as retry, loading the Map scene when no ad is shown.
    /// </summary>
    public void nextLevelButton()
    {

        finishGO.SetActive(false);
		if(showAds != 1){
			if(cbTrigger <4)
			{
				cbTrigger++;
				PlayerPrefs.SetInt("cbAdTrigger", cbTrigger);
				SceneManager.LoadSceneAsync("Map");
			}
			else
			{
				if(Appodeal.isLoaded(Appodeal.INTERSTITIAL))
				{
					PlayerPrefs.SetString("VungleType", "Interstitual");
					Appodeal.show(Appodeal.INTERSTITIAL);
				}
				else
				{
					SceneManager.LoadSceneAsync("Map");
				}
			}
		}
		else
		{
			SceneManager.LoadSceneAsync("Map");
		}
    }



    public void mainMenuButton()
    { SceneManager.LoadSceneAsync("MainMenu");
    }

	/// <summary>
	/// Passes a failed hole for one star. With ads off, or with no ad loaded, this happens
	/// directly; otherwise a rewarded video is preferred over an interstitial.
	/// </summary>
	public void VideoPassButton()
	{
		if(showAds == 1)
		{
			LevelsMap.CompleteLevel(levelNumber, 1);
			SceneManager.LoadSceneAsync("Map");
		}
		else
		{
			if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
			{
				PlayerPrefs.SetString("VungleType", "Pass");
				Appodeal.show(Appodeal.REWARDED_VIDEO);
			}
			else if(Appodeal.isLoaded(Appodeal.INTERSTITIAL))
			{
				PlayerPrefs.SetString("VungleType", "Pass");
				Appodeal.show(Appodeal.INTERSTITIAL);
			}
			else
			{
				LevelsMap.CompleteLevel(levelNumber, 1);
				SceneManager.LoadSceneAsync("Map");
			}
		}
	}

    public void soundButton()
	{
		
		// Volumes above 0.05 count as on; the toggle switches between 0 and 0.5 and saves the
		// value under SFX.
		if(AudioController.GetCategoryVolume("SFX") > 0.05f)
		{
			soundButtonSprite.sprite = SoundOffSprite;
			AudioController.SetCategoryVolume("SFX", 0);
			PlayerPrefs.SetFloat("SFX", 0);
		}
		else
		{
			soundButtonSprite.sprite = SoundOnSprite;
			AudioController.SetCategoryVolume("SFX", 0.5f);
			PlayerPrefs.SetFloat("SFX", 0.5f);
		}

    }



	void CheckSound(){
		if(AudioController.GetCategoryVolume("SFX") > 0.05f)
		{
			soundButtonSprite.sprite = SoundOnSprite;
		}
		else
		{
			soundButtonSprite.sprite = SoundOffSprite;
		}
		// Any value other than 1, including a missing key, means the fail sound is on.
		if(PlayerPrefs.GetInt("failSound") != 1){
			failButtonSprite.sprite = SoundOnSprite;
			failSoundActive = true;
		}else{
			failButtonSprite.sprite = SoundOffSprite;
			failSoundActive = false;
		}
	}

	public void failSounder()
	{
		if(failSoundActive)
		{
			PlayerPrefs.SetInt("failSound", 1);
			failButtonSprite.sprite = SoundOffSprite;
			failSoundActive = false;
		}
		else
		{
			PlayerPrefs.SetInt("failSound", 0);
			failButtonSprite.sprite = SoundOnSprite;
			failSoundActive = true;
		}
	}

    /// <summary>
    /// Toggles the sky camera; locateBall runs before the camera is enabled, and the HUD objects
    /// stay hidden while it is active.
    /// </summary>
    public void birdsEyeButton()
    {
        if (!birdIsActive)
        {
            birdsEyeCamera.Instance.locateBall();
            skyCam.SetActive(true);
            birdIsActive = true;
        }
        else
        {
            skyCam.SetActive(false);
            birdIsActive = false;
        }
        for (int i = 0; i < guiObjects.Length; i++)
        {
            if (birdIsActive)
            {
                guiObjects[i].SetActive(false);
            }
            else
            {
                guiObjects[i].SetActive(true);
            }
        }
    }



    /// <summary>
    /// Opening hides the HUD and plays the MainMenu tween; closing rewinds the tween and restores
    /// the HUD, with menuObject left active.
    /// </summary>
    public void menuButton()
    {
        if (!menuIsActive)
        {
            menuIsActive = true;
            for (int i = 0; i < guiObjects.Length; i++)
            {
                guiObjects[i].SetActive(false);
            }
            menuObject.SetActive(true);
            DG.Tweening.DOTween.Play("MainMenu");
            birdButton.SetActive(false);
        }
        else
        {
            AudioController.Play("Slide");
            menuObject.SetActive(true);
            DG.Tweening.DOTween.Rewind("MainMenu", true);
            menuIsActive = false;
            birdButton.SetActive(true);
            for (int i = 0; i < guiObjects.Length; i++)
            {
                guiObjects[i].SetActive(true);
            }
        }
    }



    private void MenuOff()
    {
        for (int i = 0; i < guiObjects.Length; i++)
        {
            guiObjects[i].SetActive(true);
        }
        menuObject.SetActive(false);
        birdButton.SetActive(true);
    }

	/// <summary>
	/// Refreshes the star count and, as Start does, either blanks the booster counters for
	/// unlimited boosters or shows the StoreManager count.
	/// </summary>
	public void UpdateText(){
		starText.text = StoreManager.instance.Stars.ToString();
		if(PlayerPrefs.HasKey("UnlimitedBoosters")){
			boosterText.text = string.Empty;
			inGameboosterText.text = string.Empty;
			for (int i = 0; i < infiniteBoosterImage.Length; i++)
			{
				infiniteBoosterImage[i].SetActive(true);
			}
		}else{
			boosterText.text = StoreManager.instance.Boosters.ToString();
			inGameboosterText.text = StoreManager.instance.Boosters.ToString();
		}

	}
		
	/// <summary>
	/// Unlimited lives show Infinite and clear the minus-one label; otherwise the current life
	/// count is shown.
	/// </summary>
	public void UpdateLivesText(){
		if(PlayerPrefs.HasKey("UnlimitedLives")){
            minusOneText.text = string.Empty;
			failLivesText.text = "Infinite";
		}else{
			failLivesText.text = LivesManager.Lives.ToString();
		}

	}

	/// <summary>
	/// Free lives come from ads while rateNumber is at most 3, so counts 0 to 3 allow four tries
	/// before the rating popup appears. Once the player has rated, ads are the only route and no
	/// counter is kept.
	/// </summary>
	public void FreeLivesNectar()
	{
		int isRated = PlayerPrefs.GetInt("hasRate");
		int rateNumber = PlayerPrefs.GetInt("rateNumber");

		if(isRated != 1){
			if(rateNumber <=3){
				if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
				{
					PlayerPrefs.SetString("VungleType", "Lives");
					Appodeal.show(Appodeal.REWARDED_VIDEO);
				}
				else if(Appodeal.isLoaded(Appodeal.INTERSTITIAL))
				{
					PlayerPrefs.SetString("VungleType", "Lives");
					Appodeal.show(Appodeal.INTERSTITIAL);
				}
				else
				{
					// With no ad loaded, lives are filled directly and SingleMatchMode loads.
					LivesManager.FillLives();
					SceneManager.LoadSceneAsync("SingleMatchMode");
				}
				rateNumber++;
				PlayerPrefs.SetInt("rateNumber", rateNumber);
				print(rateNumber + " is the rate nubmer");
			}else{
				// Past the limit, lives are granted anyway and the player is asked to rate; only a
				// yes sets hasRate, so the popup appears again on later calls.
				LivesManager.FillLives();
				// PopUp
				PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info()
					{
						description = "Here is a full tank of Lives. Can you take a second and rate our fun little golf game?",
						title = "Free Lives",
						type = PopUpWindow.Type.yesNo
					},result =>
					{
						if (result == PopUpWindow.Result.yes) 
						{
							PlayerPrefs.SetInt("hasRate", 1);
							Application.OpenURL("market://details?id=com.example.MiniGolf2");
						} 
					});
			}

		}else{
			if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
			{
				PlayerPrefs.SetString("VungleType", "Lives");
				PlayerPrefs.SetString("VungleType", "Lives");
				Appodeal.show(Appodeal.REWARDED_VIDEO);
			}
			else if(Appodeal.isLoaded(Appodeal.INTERSTITIAL))
			{
				PlayerPrefs.SetString("VungleType", "Lives");
				Appodeal.show(Appodeal.INTERSTITIAL);
			}
			else
			{
				LivesManager.FillLives();
				SceneManager.LoadSceneAsync("SingleMatchMode");
			}
		}
    }

	/// <summary>
	/// Each shop helper marks a sub-shop as open, shows the shop window and switches to its tab.
	/// </summary>
	public void StarShop(bool state)
    {
			isMainShop = false;
		shopPanel.ShowMainShopWindow(true);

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

	 /// <summary>
	 /// A first press from a sub-shop returns to the main shop by closing the panels; a press from
	 /// the main shop hides the shop and the numbers panel and rewinds the panel tween.
	 /// </summary>
	 public void ShowShopWindowPressed(bool state)
    {
		if(!isMainShop)
       {
		isMainShop = true;
           ShopPanel.Instance.ClosePanels();
       }
		else
		{
			shopPanel.ShowMainShopWindow(false);
			numbersPanel.SetActive (false);
           DG.Tweening.DOTween.Rewind("numberPanel", true);
		}
	}

	/// <summary>
	/// Maps a tab name to its ShopPanel index from 0 to 4; an unknown name only opens the numbers
	/// panel.
	/// </summary>
	void ShowShop(string type)
	{
		numbersPanel.SetActive (true);
        DG.Tweening.DOTween.Play("numberPanel");
        if (type == "Stars")
		{
			ShopPanel.Instance.SwitchTab(0);
		}
		
		if (type == "Booster")
        {
            ShopPanel.Instance.SwitchTab(1);
		}

		if ( type == "Lives")
        {
			ShopPanel.Instance.SwitchTab(2);
        }
		
		if ( type == "Balls")
        {
			ShopPanel.Instance.SwitchTab(3);
        }

		if ( type == "Lazer")
        {
			ShopPanel.Instance.SwitchTab(4);
        }

	}
}
