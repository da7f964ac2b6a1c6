/// <summary>
/// Decides when a game of the match is over and who won it; the match manager keeps the series.
/// </summary>
public abstract class MatchWinningLogic
{
    /// <summary>
    /// lessShots is the plain win, which the win window does not explain.
    /// </summary>
    public enum WinReason { lessTime, lessShots, disconnected, skippedTurns, wonTournamentByTime }

    public PlayerInMatch myPlayer;
    public PlayerInMatch otherPlayer;

    protected MatchWinningLogic(PlayerInMatch myPlayer, PlayerInMatch otherPlayer)
    {
        this.myPlayer = myPlayer;
        this.otherPlayer = otherPlayer;
    }

    public abstract void CheckEndGame();

    public abstract void EndTournamentByTime();

    public static string GetDescription(bool iWon, WinReason reason)
    {
        switch (reason)
        {
            case WinReason.lessTime:
                return iWon ? "Same shots, but you were faster!" : "Same shots, but your opponent was faster!";
            case WinReason.disconnected:
                return iWon ? "Your opponent left the match." : "You left the match.";
            case WinReason.skippedTurns:
                return iWon ? "Your opponent skipped two turns." : "You skipped two turns.";
            case WinReason.wonTournamentByTime:
                return iWon ? "Time is over and you are ahead!" : "Time is over and your opponent is ahead!";
        }
        return iWon ? "You needed fewer shots!" : "Your opponent needed fewer shots!";
    }
}
