/*
 * Destroys the tutorial object at start when the saved "tutOver" or "isSkillz" preference equals
 * 1, and TutOver destroys it and records completion.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tut : MonoBehaviour 
{
  int noTut;
  int isSkillz;

	// Use this for initialization
	void Start () 
  {
    // Missing keys read as 0, so the tutorial stays.
    noTut = PlayerPrefs.GetInt("tutOver");
    isSkillz = PlayerPrefs.GetInt("isSkillz");
    print(PlayerPrefs.GetInt("tutOver"));
    if (isSkillz == 1 || noTut == 1)
      Destroy(gameObject);
	}

  public void TutOver()
  {
    Destroy(gameObject);
    PlayerPrefs.SetInt("tutOver", 1);
  }
}
