/*
 * Profile asset for one bot. GolfBot reads Aggression for chip chances and scales aim and power
 * error by one minus the accuracies.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Golf AI/GolfBot Profile")]
public class GolfBotData : ScriptableObject {
    public string BotName;

    public float Aggression;


    public enum SkillLevels
    {
        Beginner,
        Normal, 
        Expert,
        Perfect
    }

    public SkillLevels SkillLevel;
    public float AimAccuracy = 1f;
    public float PowerAccuracy = 1f;



    
}
