using UnityEngine;
using GameAnalyticsSDK;
public class GameStart : MonoBehaviour 
{
	private int m_currentLevel;
	private string levelSender;
	
	void Awake()
	{
		MatchManager.MatchIsPlayed = true;
		MatchManager.BallCanBeHit = true;
		GameInputController.IsEnabled = true;
		// LevelPlaying names the hole prefab under Resources; it is instantiated and activated,
		// and names containing "Space" also change the skybox.
		levelSender = PlayerPrefs.GetString("LevelPlaying");
		preloadlevel ();
		if(levelSender.Contains("Space"))
		{
			RenderSettings.skybox = Resources.Load("DSBWP") as Material;
		}
	}

	void preloadlevel()
	{
		GameObject preloader = Resources.Load(levelSender) as GameObject;
		GameObject myObject = Instantiate(preloader) as GameObject;
		myObject.SetActive (true);
	}
}
