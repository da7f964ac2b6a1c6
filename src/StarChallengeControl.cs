/*
 * Keeps three pools of course names by difficulty and loads the courses one after another as
 * prefabs from Resources. Awake fills the pools and then instantiates a random easy course. Each
 * later LoadNextLevel call destroys the current Level object and draws a course from the pool
 * chosen by levelNumber. It rejects names already recorded in playedLevelNames, instantiates the
 * prefab, sets the skybox and then hands over to ThreeStarControlScript. The pools must be filled
 * before any draw, since every draw indexes into them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Star challenge control is the main preloader of the star challenge it adds all the levels need to a list
/// After it will select stages one after the other, from easy to medium to hard, without repeating a stage
/// </summary>
public class StarChallengeControl : MonoBehaviour {

	public static StarChallengeControl Instance;
	/// <summary>
	/// Prefab most recently loaded from Resources by course name; it is instantiated once per load.
	/// </summary>
	GameObject m_preloadLevel;
	List<string> easy = new List<string>();
	List<string> med = new List<string>();
	List<string> Hard = new List<string>();
	string levelName = string.Empty;
	/// <summary>
	/// All drawn course names joined end to end; repeats are found by substring search, and the
	/// record is emptied at the counts named in LoadNextLevel.
	/// </summary>
	string playedLevelNames;
	/// <summary>
	/// Number of courses loaded by LoadNextLevel; the course from Awake isn't counted, so the first
	/// LoadNextLevel call runs with 0.
	/// </summary>
	int levelNumber;

	void Awake() {
		Instance = this;
		// AddLevels has to run first, since TournamentWillBegin picks an index from the easy list.
		AddLevels();
		TournamentWillBegin();
		MatchManager.MatchIsPlayed = true;
		MatchManager.BallCanBeHit = true;
		GameInputController.IsEnabled = true;
	}


	/// <summary>
	/// Clearing first keeps the lists from doubling if this runs again. The pools end with 31 easy,
	/// 24 medium and 48 hard names, and each name must match a prefab under Resources for
	/// Resources.Load to return it.
	/// </summary>
	void AddLevels() {
		easy.Clear();
		med.Clear();
		Hard.Clear();
		//Easy Level
		easy.Add("River1_1");
		easy.Add("River1_2");
		easy.Add("River1_3");
		easy.Add("River1_4");
		easy.Add("River1_5");
		easy.Add("River1_6");
		easy.Add("River1_7");
		easy.Add("River1_8");

		easy.Add("Beach1_1");
		easy.Add("Beach1_2");
		easy.Add("Beach1_3");
		easy.Add("Beach1_4");
		easy.Add("Beach1_5");
		easy.Add("Beach1_6");
		easy.Add("Beach1_7");
		easy.Add("Beach1_8");

		easy.Add("Space1_1");
		easy.Add("Space1_2");
		easy.Add("Space1_3");
		easy.Add("Space1_4");
		easy.Add("Space1_5");
		easy.Add("Space1_6");
		easy.Add("Space1_7");
		
		easy.Add("Desert1_1");
		easy.Add("Desert1_2");
		easy.Add("Desert1_3");
		easy.Add("Desert1_4");
		easy.Add("Desert1_5");
		easy.Add("Desert1_6");
		easy.Add("Desert1_7");
		easy.Add("Desert1_8");

		//Medium Level
		med.Add("River3_1");
		med.Add("River3_2");
		med.Add("River3_3");
		med.Add("River3_4");
		med.Add("River3_5");
		med.Add("River3_6");
		med.Add("River3_7");
		med.Add("River3_8");
		
		med.Add("Desert2_1");
		med.Add("Desert2_2");
		med.Add("Desert2_3");
		med.Add("Desert2_4");
		med.Add("Desert2_5");
		med.Add("Desert2_6");
		med.Add("Desert2_7");
		med.Add("Desert2_8");
		
		med.Add("Beach3_1");
		med.Add("Beach3_2");
		med.Add("Beach3_3");
		med.Add("Beach3_4");
		med.Add("Beach3_5");
		med.Add("Beach3_6");
		med.Add("Beach3_7");
		med.Add("Beach3_8");

		//Hard Level

		Hard.Add("River5_1");
		Hard.Add("River5_2");
		Hard.Add("River5_3");
		Hard.Add("River5_4");
		Hard.Add("River5_5");
		Hard.Add("River5_6");
		Hard.Add("River5_7");
		Hard.Add("River5_8");
		
		Hard.Add("Beach4_1");
		Hard.Add("Beach4_2");
		Hard.Add("Beach4_3");
		Hard.Add("Beach4_4");
		Hard.Add("Beach4_5");
		Hard.Add("Beach4_6");
		Hard.Add("Beach4_7");
		Hard.Add("Beach4_8");

		Hard.Add("Beach6_1");
		Hard.Add("Beach6_2");
		Hard.Add("Beach6_3");
		Hard.Add("Beach6_4");
		Hard.Add("Beach6_5");
		Hard.Add("Beach6_6");
		Hard.Add("Beach6_7");
		Hard.Add("Beach6_8");

		Hard.Add("Castle2_1");
		Hard.Add("Castle2_2");
		Hard.Add("Castle2_3");
		Hard.Add("Castle2_4");
		Hard.Add("Castle2_5");
		Hard.Add("Castle2_6");
		Hard.Add("Castle2_7");
		Hard.Add("Castle2_8");
		
		Hard.Add("Castle4_1");
		Hard.Add("Castle4_2");
		Hard.Add("Castle4_3");
		Hard.Add("Castle4_4");
		Hard.Add("Castle4_5");
		Hard.Add("Castle4_6");
		Hard.Add("Castle4_7");
		Hard.Add("Castle4_8");

		Hard.Add("Desert5_1");
		Hard.Add("Desert5_2");
		Hard.Add("Desert5_3");
		Hard.Add("Desert5_4");
		Hard.Add("Desert5_5");
		Hard.Add("Desert5_6");
		Hard.Add("Desert5_7");
		Hard.Add("Desert5_8");
	}

	void TournamentWillBegin() {
		int rand = Random.Range(0, easy.Count);
		string levelPicked = easy[rand];
		levelName = levelPicked;
		// Seeding the played record with the first course keeps it from being drawn again in the
		// easy rounds.
		playedLevelNames = levelName;
		// Only course names containing Space get the Space skybox; every other course uses the
		// Beach one.
		if (playedLevelNames.Contains("Space")) {
			RenderSettings.skybox = (Material)Resources.Load("Space");
		}
		else {
			RenderSettings.skybox = (Material)Resources.Load("Beach");
		}
		m_preloadLevel = Resources.Load(levelName) as GameObject;
		LoadFirstLevel();
	}

	void LoadFirstLevel() {

		// Any Level object already in the scene is removed so that only one course is present.
		if (Level.Instance != null) {
			Destroy(Level.Instance.gameObject);
		}
		GameObject go = Instantiate(m_preloadLevel);
		go.SetActive(true);

	}

	public void LoadNextLevel() {
		Destroy(Level.Instance.gameObject);
		// At these level counts, and from 40 on each time every hard course has been played, the
		// record of played names is cleared, so earlier courses may be drawn again.
		if (levelNumber == 18 || levelNumber == 25 || levelNumber == 33 || (levelNumber >= 40 && (levelNumber - 40) % Hard.Count == 0)) {
			playedLevelNames = string.Empty;
		}
		// Tiers by count: 0 to 2 draw easy, 3 to 8 medium and above 8 hard, so together with the
		// Awake course a run sees four easy and six medium courses before the hard ones.
		if (levelNumber <= 2) {
			int rand = Random.Range(0, easy.Count);
			string levelPicked = easy[rand];
			print("the temp name  is " + levelPicked);
			// A name already played makes the method call itself for a fresh draw; levelNumber
			// only grows once an unplayed name is accepted, so the count never skips.
			if (playedLevelNames.Contains(levelPicked)) {
				Debug.Log("We are in the ");
				LoadNextLevel();
				return;
			}
			else {
				levelName = levelPicked;
				playedLevelNames = playedLevelNames + levelPicked;
				print("the new name  is " + playedLevelNames);
			}

		}
		else if (levelNumber > 2 && levelNumber <= 8) {
			Debug.Log("the level number is " + levelNumber.ToString());
			int rand = Random.Range(0, med.Count);
			string levelPicked = med[rand];
			if (playedLevelNames.Contains(levelPicked)) {
				Debug.Log("We have the same object");
				LoadNextLevel();
				return;
			}
			else {
				levelName = levelPicked;
				playedLevelNames = playedLevelNames + levelPicked;
			}
		}
		else if (levelNumber > 8) {
			// Hard.Count is 48, so the reset rule above fires at counts 40, 88, 136 and so on.
			int rand = Random.Range(0, Hard.Count);
			string levelPicked = Hard[rand];
			if (playedLevelNames.Contains(levelPicked)) {
				Debug.Log("We have the same object");
				LoadNextLevel();
				return;
			}
			else {
				levelName = levelPicked;
				playedLevelNames = playedLevelNames + levelPicked;
			}
		}

		// Counting happens after the draw, so the tier test above used the count from before this
		// course.
		levelNumber++;
		m_preloadLevel = Resources.Load(levelName) as GameObject;
		if (levelName.Contains("Space")) {
			RenderSettings.skybox = (Material)Resources.Load("Space");
		}
		else {
			RenderSettings.skybox = (Material)Resources.Load("Beach");
		}
		GameObject go = Instantiate(m_preloadLevel);
		go.SetActive(true);

		// The reset is left to ThreeStarControlScript and runs only after the new course is
		// instantiated.
		ThreeStarControlScript.Instance.RestartNextLevel();
	}
}
