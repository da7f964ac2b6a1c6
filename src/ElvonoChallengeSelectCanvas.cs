/*
 * Keeps one persistent challenge level-select canvas and shows or hides its two panels together.
 */
using UnityEngine;

public class ElvonoChallengeSelectCanvas : MonoBehaviour
{
    public static ElvonoChallengeSelectCanvas Instance;

    public GameObject Background;
    public GameObject HeadsUpScroll;

    void Awake()
    {
        // A second copy destroys itself at once, so Instance keeps the first.
        if (Instance != null)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
    
    public void ShowSelectChallenge(bool visible = true)
    {
        Background.SetActive(visible);
        HeadsUpScroll.SetActive(visible);
        
    }
    
}
