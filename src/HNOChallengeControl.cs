using UnityEngine;

/// <summary>
/// The hole one challenge's level loader, as StarChallengeControl is the star challenge's: it loads a random par 2 course
/// and, for each next hole, another one in its place
/// </summary>
public class HNOChallengeControl : MonoBehaviour {

	public static HNOChallengeControl Instance;
	// The par 2 courses of LevelParPlayerPref, eight holes each ("River2_1".."River2_8", ...)
	string[] courses = { "River2", "River4", "Beach2", "Desert3", "Desert4", "Space4", "Castle1", "Castle3" };
	string levelName = string.Empty;

	void Awake() {
		Instance = this;
		LoadLevel();
		MatchManager.MatchIsPlayed = true;
		MatchManager.BallCanBeHit = true;
		GameInputController.IsEnabled = true;
	}

	public void LoadNextLevel() {
		Destroy(Level.Instance.gameObject);
		LoadLevel();
		// After the new course is built, the ball, camera and UI are reset for it.
		HNOUIControlScript.Instance.RestartNextLevel();
	}

	// Never the course just played.
	void LoadLevel() {
		string lastLevel = levelName;
		while (levelName == lastLevel) {
			levelName = courses[Random.Range(0, courses.Length)] + "_" + Random.Range(1, 9);
		}
		GameObject go = Instantiate(Resources.Load(levelName) as GameObject);
		go.SetActive(true);
	}
}
