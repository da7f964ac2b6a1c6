/*
 * Sets up the booster buttons and charges one booster for each use. Outside single player, Awake
 * enables only the button for the last selected booster, and using a booster disables its button.
 */
using UnityEngine;

public class InGameBoostersPanel : MonoBehaviour
{
    [SerializeField]
    private InGameBoosterButton[] buttons;
    public static InGameBoostersPanel Instance;

    void Awake()
    {
        Instance = this;
        if (!MatchInfo.ItIsSingleplayer)
        {
            BoostersInfo.BoosterType activeBooster = BoostersInfo.LastSelectedBooster;
            for (int i = 0; i < buttons.Length; i++)
                buttons[i].SetButtonActive(buttons[i].boosterType == activeBooster);
        }
    }

    public void BoosterWasUsed(BoostersInfo.BoosterType booster)
    {
        if (!MatchInfo.ItIsSingleplayer)
        {
                for (int i = 0; i < buttons.Length; i++)
                    if (buttons[i].boosterType == booster)
                        buttons[i].SetButtonActive(false);
        }
        // The debit sits outside the mode check, so it also runs in single player.
        StoreManager.instance.DebitBalance("Boosters", 1);
    }
}
