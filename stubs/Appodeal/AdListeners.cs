// Stand-in for the Appodeal ads SDK: the listener interfaces, exactly the callbacks MasterAdLister implements.
namespace AppodealAds.Unity.Common
{
    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded();
        void onInterstitialShown();
        void onInterstitialClosed();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoShown();
        void onRewardedVideoClosed();
        void onRewardedVideoFinished(int amount, string name);
    }
}
