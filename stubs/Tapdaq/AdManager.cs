// Stand-in for the Tapdaq ads SDK: Init delivers the config, loads are ready a moment later, and a shown ad completes a moment after that, raising TDCallbacks on the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Tapdaq
{
    public static class AdManager
    {
        const float ConfigSeconds = 0.5f, LoadSeconds = 0.5f, ShowSeconds = 1f;
        // Loaded ads by kind and tag; a shown ad is used up, the game loads the next one itself.
        static readonly HashSet<string> ready = new HashSet<string>();

        static AdManager() => EngineHost.Resetting += ready.Clear;

        public static void Init() => EngineHost.Later(ConfigSeconds, TDCallbacks.RaiseConfigLoaded);

        public static void LoadRewardedVideo(string tag) => EngineHost.Later(LoadSeconds, () => ready.Add("video:" + tag));
        public static void LoadInterstitial(string tag) => EngineHost.Later(LoadSeconds, () => ready.Add("interstitial:" + tag));

        public static bool IsRewardedVideoReady(string tag) => ready.Contains("video:" + tag);
        public static bool IsInterstitialReady(string tag) => ready.Contains("interstitial:" + tag);

        // Watched to the end: validated (the reward), then closed.
        public static void ShowRewardVideo(string tag)
        {
            if (!ready.Remove("video:" + tag)) return;
            EngineHost.Later(ShowSeconds, () => TDCallbacks.RaiseRewardVideoValidated(new TDVideoReward()));
            EngineHost.Later(ShowSeconds, () => TDCallbacks.RaiseAdClosed(new TDAdEvent("REWARD_AD")));
        }

        public static void ShowInterstitial(string tag)
        {
            if (!ready.Remove("interstitial:" + tag)) return;
            EngineHost.Later(ShowSeconds, () => TDCallbacks.RaiseAdClosed(new TDAdEvent("INTERSTITIAL")));
        }

    }
}
