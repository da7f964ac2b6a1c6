/*
 * On Awake, enables match play and input, then loads the prefab named by the LevelPlaying
 * preference from Resources and instantiates it. Level names containing Space also swap the
 * skybox.
 */
using UnityEngine;
using GameAnalyticsSDK;
public class GameStart : MonoBehaviour 
{
	private int m_currentLevel;
	private string levelName;
	
	void Awake()
	{
		MatchManager.MatchIsPlayed = true;
		MatchManager.BallCanBeHit = true;
		GameInputController.IsEnabled = true;
		levelName = PlayerPrefs.GetString("LevelPlaying");
		preloadlevel ();
		if(levelName.Contains("Space"))
		{
			RenderSettings.skybox = Resources.Load("DSBWP") as Material;
		}
	}

	void preloadlevel()
	{
		GameObject levelPrefab = Resources.Load(levelName) as GameObject;
		GameObject level = Instantiate(levelPrefab);
		level.SetActive (true);
	}
}
