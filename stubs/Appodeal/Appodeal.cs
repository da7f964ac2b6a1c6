// Stand-in for the Appodeal ads SDK: interstitial and rewarded video are cached from the start (the game never initializes), and a shown ad completes a moment later, calling the listeners on the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int REWARDED_VIDEO = 128;
        const float ShowSeconds = 1f, ReloadSeconds = 0.5f;
        const int RewardAmount = 1;
        const string RewardName = "reward";

        static IInterstitialAdListener interstitialListener;
        static IRewardedVideoAdListener rewardedListener;
        static int loaded = INTERSTITIAL | REWARDED_VIDEO;

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            interstitialListener = listener;
            if (isLoaded(INTERSTITIAL)) EngineHost.Later(0f, () => interstitialListener?.onInterstitialLoaded());
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedListener = listener;
            if (isLoaded(REWARDED_VIDEO)) EngineHost.Later(0f, () => rewardedListener?.onRewardedVideoLoaded());
        }

        public static bool isLoaded(int adTypes) => adTypes != 0 && (loaded & adTypes) == adTypes;

        // Shown on the next frame; after ShowSeconds a rewarded video is finished (with the reward) and closed,
        // an interstitial closed; the next ad of that type is cached ReloadSeconds later.
        public static bool show(int adTypes)
        {
            if (!isLoaded(adTypes) || (adTypes != INTERSTITIAL && adTypes != REWARDED_VIDEO)) return false;
            loaded &= ~adTypes;
            if (adTypes == REWARDED_VIDEO)
            {
                EngineHost.Later(0f, () => rewardedListener?.onRewardedVideoShown());
                EngineHost.Later(ShowSeconds, () => rewardedListener?.onRewardedVideoFinished(RewardAmount, RewardName));
                EngineHost.Later(ShowSeconds, () => rewardedListener?.onRewardedVideoClosed());
                EngineHost.Later(ShowSeconds + ReloadSeconds, () => { loaded |= REWARDED_VIDEO; rewardedListener?.onRewardedVideoLoaded(); });
            }
            else
            {
                EngineHost.Later(0f, () => interstitialListener?.onInterstitialShown());
                EngineHost.Later(ShowSeconds, () => interstitialListener?.onInterstitialClosed());
                EngineHost.Later(ShowSeconds + ReloadSeconds, () => { loaded |= INTERSTITIAL; interstitialListener?.onInterstitialLoaded(); });
            }
            return true;
        }

    }
}
