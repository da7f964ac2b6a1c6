// Stand-in for the Tapdaq ads SDK: the static events the game subscribes to, and the event arguments they carry.
using System;

namespace Tapdaq
{
    public static class TDCallbacks
    {
        public static event Action TapdaqConfigLoaded;
        public static event Action<TDVideoReward> RewardVideoValidated;
        public static event Action<TDAdEvent> AdClosed;

        static TDCallbacks() => UnityEngine.EngineHost.Resetting += () => { TapdaqConfigLoaded = null; RewardVideoValidated = null; AdClosed = null; };

        internal static void RaiseConfigLoaded() => TapdaqConfigLoaded?.Invoke();
        internal static void RaiseRewardVideoValidated(TDVideoReward reward) => RewardVideoValidated?.Invoke(reward);
        internal static void RaiseAdClosed(TDAdEvent e) => AdClosed?.Invoke(e);
    }

    public class TDAdEvent
    {
        public string adType;
        internal TDAdEvent(string adType) { this.adType = adType; }
    }

    public class TDVideoReward { }
}
