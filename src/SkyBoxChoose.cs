/*
 * Picks the scene skybox on Awake from the saved LevelType: type 5 loads the "DSBWP" material, and
 * any other type loads "Sunny".
 */
using UnityEngine;

public class SkyBoxChoose : MonoBehaviour
{
    public Match match;

    void Awake()
    {
        int matchType = PlayerPrefs.GetInt("LevelType");
        if (matchType == 5)
        {
            RenderSettings.skybox = Resources.Load("DSBWP") as Material;
        }
        else
        {
            RenderSettings.skybox = Resources.Load("Sunny") as Material;
        }
    }
}
