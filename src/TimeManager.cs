using UnityEngine;

/// <summary>
/// The clock of the turn in play: seconds since the turn's timer started.
/// </summary>
public class TimeManager : MonoBehaviour
{
    public static TimeManager Instance;

    private static float startTime;

    public static double roomTime
    {
        get { return Time.time - startTime; }
    }

    void Awake()
    {
        Instance = this;
    }

    public static void StartTimer()
    {
        startTime = Time.time;
    }

    public void ResetTimer()
    {
        StartTimer();
    }
}
