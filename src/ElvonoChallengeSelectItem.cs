using UnityEngine;

/// <summary>
/// One stake in the challenge picker (ElvonoChallengeSelectCanvas.HeadsUpScroll): its match type's price and a level of
/// that type become the challenge's match, which ElvonoChallenge then sends; with too few stars the picker closes on
/// the shortfall.
/// </summary>
public class ElvonoChallengeSelectItem : MonoBehaviour
{
    public int matchTypeId;

    public void ItemSelected()
    {
        Match match = MatchInfo.GetMatch(matchTypeId);
        if (match.price > StoreManager.instance.Stars)
        {
            ElvonoChallenge.Instance.SelectChallengeCancelled(match.price);
            return;
        }

        LevelToLoad level = match.GetRandomUnusedLevel();
        MatchInfo.LastMatchTypeId = matchTypeId;
        MatchInfo.LastLevelLocation = level.location;
        MatchInfo.LastLevelNumber = level.levelString;
        ElvonoChallenge.Instance.ChallengeSelected();
    }
}
