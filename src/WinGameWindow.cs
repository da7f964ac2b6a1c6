using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end of a match: won, lost or drawn, why, and the prize, which the winner gets once the last
/// game is played. The rematch button (RestartMatchLogic) sits on it.
/// </summary>
public class WinGameWindow : MonoBehaviour
{
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text descriptionText;
    [SerializeField]
    private Text prizeText;

    public void SetActive(bool state)
    {
        gameObject.SetActive(state);
    }

    public void Init(bool iWon, string description, bool isDraw, int currentMatch, int maxNumberOfMatches)
    {
        titleText.text = isDraw ? "Draw!" : iWon ? "You won!" : "You lost!";
        descriptionText.text = description;
        prizeText.text = string.Empty;
        if (iWon && !isDraw && currentMatch >= maxNumberOfMatches)
        {
            int prize = MatchInfo.GetMatch(MatchInfo.LastMatchTypeId).winningPrize;
            StoreManager.instance.CreditBalance("Stars", prize);
            prizeText.text = "+" + prize;
        }
    }

    public void InitDraw()
    {
        Init(false, string.Empty, true, 0, 0);
    }
}
