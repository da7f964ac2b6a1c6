/*
 * Destroys its own game object at Start when pref tutOver1 or isSkillz is 1; TutOver destroys it
 * and sets tutOver1 to 1, so later Starts repeat this.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HoleOneTut : MonoBehaviour
{
    private int noTut;
    private int isSkillz;

    void Start()
    {
        noTut = PlayerPrefs.GetInt("tutOver1");
        isSkillz = PlayerPrefs.GetInt("isSkillz");
        print(PlayerPrefs.GetInt("tutOver1"));
        if(isSkillz == 1 || noTut == 1)
        {
            Destroy(this.gameObject);
        }
    }

    public void TutOver()
    {
        Destroy(this.gameObject);
        PlayerPrefs.SetInt("tutOver1", 1);
    }

}
