// Stand-in for the TapResearch surveys SDK: the game only sets the two delegates; a survey is the start's input (TakeSurvey): it is dismissed a moment later and its reward follows, both on the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TapResearch
{
    public delegate void TRRewardDelegate(int quantity, string transactionIdentifier);
    public delegate void TRSurveyModalDelegate();

    public static TRRewardDelegate OnDidReceiveReward;
    public static TRSurveyModalDelegate OnSurveyModalDismissed;

    const float SurveySeconds = 1f, PayoutSeconds = 1f;
    static int transactions;

    // Input: the player takes a survey worth quantity. The modal closes after SurveySeconds; the reward
    // arrives PayoutSeconds later, as the game's "paid out within 2 minutes" popup expects.
    public static void TakeSurvey(int quantity)
    {
        string transaction = "tr-" + ++transactions;
        EngineHost.Later(SurveySeconds, () => OnSurveyModalDismissed?.Invoke());
        EngineHost.Later(SurveySeconds + PayoutSeconds, () => OnDidReceiveReward?.Invoke(quantity, transaction));
    }

}
