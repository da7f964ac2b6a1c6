using UnityEngine;

/// <summary>
/// Sits on the root of each hole prefab. The root's position is the tee the ball starts from.
/// </summary>
public class Level : MonoBehaviour
{
    public static Level Instance;

    public int par;
    public string levName;
    public string nextLevel;
    public int nextHole;

    void Awake()
    {
        Instance = this;
        // The par table that LevelParPlayerPref writes ("<name>Par") gives the hole's par; the
        // prefab's own value stands until the table is written.
        par = PlayerPrefs.GetInt(levName + "Par", par);
        BallBehaviour.startingPosition = transform.position;
    }
}
