using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen: brings the main menu back (after the offline warning).
/// </summary>
public class Loading : MonoBehaviour
{
    public static Loading Instance;

    void Awake()
    {
        Instance = this;
    }

    public IEnumerator LoadMenu()
    {
        yield return SceneManager.LoadSceneAsync("MainMenu");
    }
}
