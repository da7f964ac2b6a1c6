/// <summary>
/// The rules of a game between two players, decided on the master client: it ends once both balls
/// are in the cup, or once one is and the other player has taken as many shots. Fewer shots win;
/// equal shots go to the player who took less time, else it is a draw.
/// </summary>
public class MultiplayerLogic : MatchWinningLogic
{
    public MultiplayerLogic(PlayerInMatch myPlayer, PlayerInMatch otherPlayer) : base(myPlayer, otherPlayer)
    {
    }

    public override void CheckEndGame()
    {
        if (!PhotonNetwork.isMasterClient || !MatchManager.MatchIsPlayed)
            return;

        if (myPlayer.playerBallInHole && otherPlayer.playerBallInHole)
        {
            if (myPlayer.playerShots != otherPlayer.playerShots)
                End(myPlayer.playerShots < otherPlayer.playerShots ? myPlayer : otherPlayer, WinReason.lessShots);
            else if (myPlayer.timePerShots != otherPlayer.timePerShots)
                End(myPlayer.timePerShots < otherPlayer.timePerShots ? myPlayer : otherPlayer, WinReason.lessTime);
            else
                MatchManager.Instance.MatchEnded(true, string.Empty, WinReason.lessShots);
        }
        else if (myPlayer.playerBallInHole && otherPlayer.playerShots >= myPlayer.playerShots)
        {
            End(myPlayer, WinReason.lessShots);
        }
        else if (otherPlayer.playerBallInHole && myPlayer.playerShots >= otherPlayer.playerShots)
        {
            End(otherPlayer, WinReason.lessShots);
        }
    }

    /// <summary>
    /// The player ahead takes the match: more games won, else in the cup, else fewer shots, else less time.
    /// </summary>
    public override void EndTournamentByTime()
    {
        PlayerInMatch leader;
        if (myPlayer.gamesWon != otherPlayer.gamesWon)
            leader = myPlayer.gamesWon > otherPlayer.gamesWon ? myPlayer : otherPlayer;
        else if (myPlayer.playerBallInHole != otherPlayer.playerBallInHole)
            leader = myPlayer.playerBallInHole ? myPlayer : otherPlayer;
        else if (myPlayer.playerShots != otherPlayer.playerShots)
            leader = myPlayer.playerShots < otherPlayer.playerShots ? myPlayer : otherPlayer;
        else
            leader = myPlayer.timePerShots <= otherPlayer.timePerShots ? myPlayer : otherPlayer;
        End(leader, WinReason.wonTournamentByTime);
    }

    private void End(PlayerInMatch winner, WinReason reason)
    {
        MatchManager.Instance.MatchEnded(false, winner.playerServerId, reason);
    }
}
