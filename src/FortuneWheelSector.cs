/*
 * Serializable wheel sector that pairs a reward UnityEvent with an integer selection weight from 0
 * to 100.
 */
using UnityEngine;

[System.Serializable]
public class FortuneWheelSector
{
    [Tooltip("Method that will be invoked if this sector will be randomly selected")]
    public UnityEngine.Events.UnityEvent RewardCallback;
    [Tooltip("Chance that this sector will be randomly selected")]
    [Range(0, 100)] public int Probability = 100;
}
