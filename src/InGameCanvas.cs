using UnityEngine;
using UnityEngine.UI;



/*
*  Displays information about the game and current match
*  to the user duirng a game.
* 
*/

public class InGameCanvas : MonoBehaviour 
{

	#region Public Variables

  public static InGameCanvas instance = null;

	#endregion

	#region Serialize Fields

  /* The name of the player currently playing a shot. */
  [SerializeField]private Text myOneVsOneName;

  /* The amount of shots the name of the player have taken currently. */
  [SerializeField]private Text myOneVsOneShots;

  /* Your opponents information. */
  [SerializeField]private Text opponentOneVsOneName;
  [SerializeField]private Text opponentOneVsOneShots;
	[SerializeField]private Text prizeText;

  [SerializeField]private GameObject[] myTrophy;
  [SerializeField]private GameObject[] opponentTrophy;

  [SerializeField]private GameObject tournamentTimerPanel;
  [SerializeField]private Text tournamentTimer;

  [SerializeField]private RawImage _myAvatar;
  [SerializeField]private RawImage _oppAvatar;

	#endregion

	#region MonoBehaviour Callbacks

  void Awake()
  {
    instance = this;
    UpdatePrize();
  }
	#endregion

	#region Public Methods

	/// <summary>
	/// Returns early on zero and does nothing otherwise.
	/// </summary>
	public void UpdateTimer(float time)
	{
    if (time == 0)
    {
      return;
    }
  }

  /* Update information for the User */
  public void UpdateInfo(MatchWinningLogic matchLogic)
  {
    // Returns with nothing updated when there is no match logic yet.
    if (matchLogic == null)
    {
      return;
    }

    if (matchLogic.myPlayer != null && matchLogic.otherPlayer != null)
    {
      myOneVsOneName.text = matchLogic.myPlayer.playerName;
      myOneVsOneShots.text = matchLogic.myPlayer.playerShots.ToString();

      opponentOneVsOneName.text = matchLogic.otherPlayer.playerName;
      opponentOneVsOneShots.text = matchLogic.otherPlayer.playerShots.ToString();

      // gamesWon must not exceed the trophy array length, or indexing throws.
      for (int i = 0; i < matchLogic.myPlayer.gamesWon; i++)
      {
        myTrophy[i].SetActive(true);
      }

      for (int i = 0; i < matchLogic.otherPlayer.gamesWon; i++)
      {
        opponentTrophy[i].SetActive(true);
      }
    }
    // Avatars are set even when a player is null.
    _myAvatar.texture = AvatarController.Instance.Avatar.texture;
    _oppAvatar.texture = AvatarController.Instance.EnemyAvatar.texture;

  }
  #endregion

  #region Text info
  private void UpdatePrize()
  {
    prizeText.text = "" + MatchInfo.GetMatch(MatchInfo.LastMatchTypeId).winningPrize;
  }
  #endregion
}
