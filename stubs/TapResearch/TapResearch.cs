// Stand-in for the TapResearch surveys SDK: the game only sets the two delegates; no survey is offered here.
public static class TapResearch
{
    public delegate void TRRewardDelegate(int quantity, string transactionIdentifier);
    public delegate void TRSurveyModalDelegate();

    public static TRRewardDelegate OnDidReceiveReward;
    public static TRSurveyModalDelegate OnSurveyModalDismissed;
}
