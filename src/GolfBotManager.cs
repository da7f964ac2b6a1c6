/*
 * Chooses the GolfBotData profile the bot plays with. SelectBot writes it into the GolfBot on the
 * same object, picking a random profile of one skill tier from Bots.
 */
using UnityEngine;
using System.Collections.Generic;

public class GolfBotManager : MonoBehaviour {
    public static GolfBotManager Instance;

    public GolfBotData DefaultBot;
    public List<GolfBotData> Bots;
    public bool UseBotDifficultyOverride = false;
    public GolfBotData.SkillLevels BotDifficultyOverride;

    void Awake() {
        // The most recently awakened manager is the one reachable through Instance.
        Instance = this;
    }

    public void SelectBot() {
        GolfBot bot = GetComponent<GolfBot>();

        //Override
        if (bot != null) {
            bot.BotData = ChooseBotFromPlayerSkillLevel(UserInfo.ID);
        }
    }

    /// <summary>
    /// Tier order: the inspector override wins, then the OverrideBotSkill pref with BotSkill stored
    /// as the enum's integer, otherwise Beginner.
    /// </summary>
    public GolfBotData ChooseBotFromPlayerSkillLevel(string playerID) {
        GolfBotData selectedBot = DefaultBot;
        PlayerData currentPlayerStats = UserInfo.PlayerData;

        if (UseBotDifficultyOverride) {
            selectedBot = ChooseBotByLevel(BotDifficultyOverride);
        }
        else if (EPrefs.GetBool(MGConst.OverrideBotSkill)) {
            selectedBot = ChooseBotByLevel((GolfBotData.SkillLevels)EPrefs.GetInt(MGConst.BotSkill));
        }
        else {
            selectedBot = ChooseBotByLevel(GolfBotData.SkillLevels.Beginner);
        }

        return selectedBot;
    }

    /// <summary>
    /// Picks uniformly among the profiles of the tier; with none, DefaultBot is returned.
    /// </summary>
    public GolfBotData ChooseBotByLevel(GolfBotData.SkillLevels skillLevel) {
        GolfBotData selectedBot = DefaultBot;
        List<GolfBotData> botsToChooseFrom = new List<GolfBotData>();


        foreach (GolfBotData bot in Bots) {
            if (bot.SkillLevel == skillLevel) {
                botsToChooseFrom.Add(bot);
            }
        }

        if (botsToChooseFrom.Count > 0) {
            selectedBot = botsToChooseFrom[Random.Range(0, botsToChooseFrom.Count)];
        }

        return selectedBot;
    }


}
