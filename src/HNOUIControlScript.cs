using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Tapdaq;
using PlayFab;
using UnityEngine.Analytics;

/// <summary>
/// This file is the main handling of the Hole one challenge UI from showing panels to exiting to main menu
/// </summary>
public class HNOUIControlScript : MonoBehaviour {
	[SerializeField]
	private StageAmounts stageAmountInts;
	[SerializeField]
	private GameObject SaveContain;
	[SerializeField]
	private GameObject RetryObject;
	[SerializeField]
	private Text[] streakIntText;
	[SerializeField]
	private Text[] prizeIntText;
	[SerializeField]
	private Text DoubleUpText;
	[SerializeField]
	private GameObject currencyContain;
	[SerializeField]
	private GameObject scoreTextContain;
	private int ballLives = 3;
	[SerializeField]
	private GameObject[] birdButton;
	public bool finishIsActive;
	private bool hasFailed;
	public static HNOUIControlScript Instance;
	private int prizeInt = 100;
	[SerializeField]
	private GameObject finishGO;
	[SerializeField]
	private GameObject _finishLeaderboard;
	[SerializeField]
	private GameObject failGO;
	[SerializeField]
	private GameObject buttonPanel;
	[SerializeField]
	private Text totalStarText;
	[SerializeField]
	private Text boosterText;
	public ShopPanel shopPanel;
	[SerializeField]
	private AudioSource retrySound;
	private int streakInt;
	private int bestStreakInt;
	public Text levelNumberText;

	[SerializeField]
	private GameObject skyCam;

	//Internal Variables

	[SerializeField]
	GameObject[] ballImages;

	//Cached Script and GameObjects

	[SerializeField]
	GameObject Cam;
	GameObject _ball;
	BallBehaviour ballScript;
	CameraHolder camScript;

	//Delegates for poppups

	static System.Action<PopUpWindow.Result> RetryUpEvent;
	static System.Action<PopUpWindow.Result> StoreMenuEvent;
	static System.Action<PopUpWindow.Result> ExitMenuEvent;
	void Awake() {
		Instance = this;
	}

    /// <summary>	Starts this object. Loads the ads if not ready already </summary>
	void Start() {
		_ball = GameObject.FindWithTag("ball");
		ballScript = _ball.GetComponent<BallBehaviour>();
		camScript = Cam.GetComponent<CameraHolder>();
		UpdateText();
		totalStarText.text = StoreManager.instance.Stars.ToString();
		foreach (var textField in prizeIntText) {
			textField.text = prizeInt.ToString();
		}

		if (AdManager.IsRewardedVideoReady("rewarded_video")) {
			return;
		}
		else {
			AdManager.LoadRewardedVideo("rewarded_video");
            Debug.Log("We are loaded the ads");
		}
	}

    /// <summary>	FailedHole is activated when the ball has been hit once (noOfHits == 1), has stopped moving
	/// and the finish is not active </summary>
	void LateUpdate() {
		// Only a hole played in exactly one stroke counts here. Once that stroke has been taken
		// and the ball has stopped, the hole is treated as missed.
		if (BallBehaviour.noOfHits != 1) {
			return;
		}
		else if (ballScript.isShot == true) {
			return;
		}
		// GameOver sets finishIsActive when the ball is holed, so a holed ball that comes to rest
		// is never counted as a miss.
		if (finishIsActive == true) {
			return;
		}
	    else {
			// Set before FailedHole so the miss is handled once, not again on every later frame
			// while the ball stays still.
			finishIsActive = true;
			FailedHole();
		}
	}

    /// <summary>	Failed hole takes one of the 3 ball lives; while lives are left the ball is reset,
	/// otherwise the failed state will be called </summary>
	private void FailedHole() {
		// Hides the life icons from the first one onward. With 3 lives this hides image 0, with 2
		// lives image 1, and with 1 life image 2.
		ballImages[3-ballLives].SetActive(false);
		ballLives--;
		// While lives remain, the hit count and finishIsActive are cleared so LateUpdate can
		// detect the next miss after the reset.
		if (ballLives != 0) {
			RetryObject.SetActive(true);
			retrySound.Play();
			BallBehaviour.noOfHits = 0;
			finishIsActive = false;
			StartCoroutine(ResetBall());
		}
		else {
			Failed();
		}
	}

	private IEnumerator ResetBall() {
		// The one second delay keeps the retry banner on screen before the ball is moved back.
		yield return new WaitForSeconds(1f);
		RetryObject.SetActive(false);
		camScript.ResetCamera();
		ballScript.RepositionToLastSafePoint();
		ballScript.StopBall();


		// The banner's scale is set to zero after it is hidden.
		RetryObject.transform.localScale = new Vector3(0f, 0f, 0f);
		ballScript.cachedRigidbody.velocity = Vector3.zero;
	}

	/// <summary>	Called every time a level is completed. Increases the streak, shows the amount for the next level,
	/// updates the leaderboards and shows the finish screen</summary>
	public void GameOver() {
		finishIsActive = true;
		print("1 The streak is " + streakInt); 
		// The streak is raised before the lookup, so winAmount is indexed by the new streak.
		// winAmount needs an entry for every streak value that can be reached.
		streakInt++;
		print("2 The streak is " + streakInt);
		DoubleUpText.text = stageAmountInts.winAmount[streakInt].ToString();
		foreach (Text t in streakIntText) {
			t.text = streakInt.ToString();
		}
		if (PlayFabClientAPI.IsClientLoggedIn()) {


			// Both weekly statistics receive the same streak value. This only runs while a PlayFab
			// client is logged in.
			Dictionary<string, int> statistics = new Dictionary<string, int>
 {
     { "Weekly leaderboard1", streakInt },{ "Weekly leaderboard2", streakInt}
 };
			PlayFabManager.UpdateUserStatistics(statistics);
		}
		// The streak is sent to analytics whether or not the player is logged in.
		Analytics.CustomEvent("HoleOneStreak", new Dictionary<string, object>
  {
	  { "Streak", streakInt }
  });


		buttonPanel.SetActive(false);
		finishGO.SetActive(true);
		LadderLeaderManager.Instance.ShowWindow("HNO");
		_finishLeaderboard.SetActive(true);
		currencyContain.SetActive(true);
		scoreTextContain.SetActive(false);
	}

	//Activated when ball has failed and the player has failed to get 3 chances in a row
	private void Failed() {
		buttonPanel.SetActive(false);
		currencyContain.SetActive(true);
		scoreTextContain.SetActive(false);
		// The first loss in a scene offers the save panel, and every later loss shows the fail
		// screen. hasFailed is never cleared here, so only a scene reload gives another save.
		if (hasFailed == false) {
			SaveContain.SetActive(true);
			hasFailed = true;
		}
		else {
			failGO.SetActive(true);
			OpenLoseParticles();
			Analytics.CustomEvent("HoleOneFail", new Dictionary<string, object> {
	  { "Streak", streakInt }
  });
  streakIntText[2].text = streakInt.ToString();
			
		}
	}

	/// <summary>	Life saver gives the user a chance to save
	/// their streak up until this point. Reward video will run 
	/// if it is ready, otherwise the interstitial is shown if that is ready.
	/// If no ad is ready the game continues straight away from the last completed level
	/// </summary>
	public void LifeSaver() {
		if (AdManager.IsRewardedVideoReady("rewarded_video")) {
            Debug.Log("We are playing a rewarded ads++++++++++++++++++");
			// AdZone records which offer the ad was shown for, and it is stored before the ad
			// starts.
			PlayerPrefs.SetString("AdZone", "lifesaver");
			AdManager.ShowRewardVideo("rewarded_video");
		}
		else if (AdManager.IsInterstitialReady("interstitial")) {
            Debug.Log("We are playing an interstitial++++++++++++++++++");
			PlayerPrefs.SetString("AdZone", "lifesaver");
			AdManager.ShowInterstitial("interstitial");
		}
		else {
			// When no ad is ready, the player continues at once and keeps the streak.
			RestartFromAd();
		}
	}

    /// <summary>	Fail off resets everything to start back off again </summary>
	void FailOff() {
		ballLives = 3;
		ballScript.ResetBall();
		ballScript.StopBall();
		buttonPanel.SetActive(true);
		currencyContain.SetActive(false);
		scoreTextContain.SetActive(true);
	}

	/// <summary>	Restart from ad is called when the user watches the whole ad for the lifesaver save they trigger the 
	/// restart from ad </summary>
	public void RestartFromAd() {
		// All life icons are shown again because FailOff sets ballLives back to 3.
		foreach (var ball in ballImages) {
			ball.SetActive(true);
		}
		Analytics.CustomEvent("RestartFromAd", new Dictionary<string, object>
		  {
			  { "Streak", streakInt },
			  {"Type", "HNO" }
		  });
		buttonPanel.SetActive(true);
		camScript.ResetCamera();
		SaveContain.SetActive(false);
		BallBehaviour.noOfHits = 0;
		finishIsActive = false;
		FailOff();
	}

	/// <summary>	Keep stars just credits the stars added for the rewards, updates the leaderboards and 
	/// then loads the main menu </summary>
	public void KeepStars() {
		// prizeInt starts at 100 and is replaced by winAmount[streakInt] in NextLevel.
		StoreManager.instance.CreditBalance("Stars", prizeInt);
		int totalStars = StoreManager.instance.Stars;

		UpdateData(prizeInt);
		Analytics.CustomEvent("KeepStars", new Dictionary<string, object>
		  {
			  { "Streak", streakInt }
			  , {"Type", "HNO" }
		  });
		totalStarText.text = totalStars.ToString();
		// This assumes prizeIntText has at least two entries.
		prizeIntText[1].text = "0";
		StartCoroutine(LoadMenuOption());
	}

	IEnumerator LoadMenuOption() {
		yield return new WaitForSeconds(0.4f);
		LoadMainMenu();
	}

	public void CallMainMenu() {
		SceneManager.LoadScene("MainMenu");
	}

	/// <summary>	Asks the user if they want to start the streak over. If yes the stars are debited and
	/// the challenge starts again, otherwise the main menu is loaded </summary>
	public void LoadMainMenu() {
		PopUpsManger manager = PopUpsManger.Instance;
		PopUpWindow.Info settings = new PopUpWindow.Info {
			description = "Would You like to start your streak over?",
			title = "Retry?",
			type = PopUpWindow.Type.yesNo
		};
		manager.ShowPopUp(settings, (result) => {
			if (result == PopUpWindow.Result.yes) {
				// Yes costs 25 stars and reloads the scene, which resets every field of this
				// script, including the streak and hasFailed.
				StoreManager.instance.DebitBalance("Stars", 25);
				SceneManager.LoadScene(SceneManager.GetActiveScene().name);
				Analytics.CustomEvent("RestartStreak");
			}
			else {
				SceneManager.LoadScene("MainMenu");
			}
		}
		);

	}
	/// <summary>	Asks the user to confirm leaving the stage and loads the main menu if they agree
	/// </summary>
	public void MenuToMainMenu() {
		PopUpsManger manager = PopUpsManger.Instance;
		PopUpWindow.Info settings = new PopUpWindow.Info {
			description = "You will lose your entry fee if you do not complete the stage. Would you still like to leave?",
			title = "Leaving?",
			type = PopUpWindow.Type.yesNo
		};
		manager.ShowPopUp(settings, (result) => {
			if (result == PopUpWindow.Result.yes) {
				SceneManager.LoadScene("MainMenu");
			}
		}
		);

	}
	/// <summary>	Retry from menu </summary>
	public void RetryFromMenu() {
		PopUpsManger manager = PopUpsManger.Instance;
		PopUpWindow.Info settings = new PopUpWindow.Info {
			description = "Would You like to start your streak over? You will lose your entry free.",
			title = "Retry?",
			type = PopUpWindow.Type.yesNo
		};
		manager.ShowPopUp(settings, (result) => {
			if (result == PopUpWindow.Result.yes) {
				RetryFromFail();
			}
		}
		);

	}
	private void RetryFromFail() {
		// Restarting requires at least 50 stars. With fewer, a loading popup is shown and the star
		// tab of the shop opens 2 seconds later.
		if(StoreManager.instance.Stars >= 50) {
			Analytics.CustomEvent("RestartStreak");
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
		else {
			PopUpsManger manager = PopUpsManger.Instance;
			PopUpWindow.Info settings = new PopUpWindow.Info {
				description = "One Second While We loading the Store",
				title = "Out of Stars?",
				type = PopUpWindow.Type.none
			};
			manager.ShowPopUp(settings, (result) => { });
			StartCoroutine(FailToStore());
		}
	}


	void UpdateData(int prize) {
		if (PlayFabClientAPI.IsClientLoggedIn()) {
			// The global statistic is the stored TotalStars plus this prize, while the weekly
			// statistic receives only this prize. For example, 400 stored and a prize of 100 sends
			// 500 and 100.
			int totalStars = PlayerPrefs.GetInt("TotalStars");
			totalStars += prize;
			Dictionary<string, int> statistics = new Dictionary<string, int>
 {
     { LeaderboardInfo.GLOBAL_LEADERBOARD, totalStars },{ LeaderboardInfo.WEEKLY_LEADERBOARD, prize}
 };


			PlayFabManager.UpdateUserStatistics(statistics);
		}
	}

	/// <summary>
	/// Chooses the next level for the hole one Challenge
	/// </summary>
	public void NextLevel() {
		// The prize shown for the coming hole comes from the current streak. For example, a streak
		// of 2 gives winAmount[2].
		prizeInt = stageAmountInts.winAmount[streakInt];
		foreach (Text t in streakIntText) {
			t.text = streakInt.ToString();
		}
		foreach (Text t in prizeIntText) {
			t.text = "+" + prizeInt.ToString();

		}

		finishGO.SetActive(false);
		_finishLeaderboard.SetActive(false);
		HNOChallengeControl.Instance.LoadNextLevel();
	}


	public void RestartNextLevel() {
		BallBehaviour.noOfHits = 0;
		buttonPanel.SetActive(true);
		ballScript.RepositionToStartingPoint();
		ballScript.StopBall();
		finishIsActive = false;
		currencyContain.SetActive(false);
		scoreTextContain.SetActive(true);
		camScript.ResetCamera();
	}

	IEnumerator FailToStore() {
		// The wait keeps the loading popup visible before the shop replaces it.
		yield return new WaitForSeconds(2f);
		totalStarText.text = StoreManager.instance.Stars.ToString();
		StarShop();
		PopUpsManger.Instance.HidePopUp();
	}

	//Open Store that has the star tab opened

	public void StarShop() {
		shopPanel.ShowMainShopWindow();
		// Tab 0 is the star tab and tab 1 is the booster tab.
		ShopPanel.Instance.SwitchTab(0);
	}

	//Open store that hass the booster tab opened
	public void BoosterShop() {
		shopPanel.ShowMainShopWindow();
		ShopPanel.Instance.SwitchTab(1);
	}

	public void UpdateText() {
		// The key only has to exist for boosters to show as unlimited; its value is not read.
		if (PlayerPrefs.HasKey("UnlimitedBoosters")) {
			boosterText.text = "Infinite";
		}
		else {
			boosterText.text = StoreManager.instance.Boosters.ToString();

		}
	}

	public void BirdEyeOn() {
		buttonPanel.SetActive(false);
		birdButton[0].SetActive(false);
		birdButton[1].SetActive(true);
		skyCam.SetActive(true);
	}

	public void BirdEyeOff() {
		skyCam.SetActive(false);
		birdButton[1].SetActive(false);
		birdButton[0].SetActive(true);
		buttonPanel.SetActive(true);
	}

	private void OpenLoseParticles() {
		var particles = Resources.Load("LoseParticles") as GameObject;
		GameObject particle = Instantiate(particles);

		// The lose particles are spawned at the camera position so they appear in view.
		particle.transform.position = new Vector3(Cam.transform.position.x, Cam.transform.position.y, Cam.transform.position.z);
		particle.SetActive(true);
	}
}
