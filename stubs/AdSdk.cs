// Stand-in for the Android ad SDK that the game calls through AndroidJavaClass, and for the Unity
// player's Java-to-C# message bridge. No ads are served: each call prints the ad it would show, and
// every rewarded video is reported watched.
using UnityEngine;

namespace com.changwansk.sdkwrapper
{
    public static class SDKWrapper
    {
        static string listener;

        public static void initSDK(string gameObjectName)
        {
            listener = gameObjectName;
            Debug.Log("[ad] SDK ready, callbacks to " + gameObjectName);
        }

        public static void showBannerAd(string position) { Debug.Log("[ad] banner " + position); }
        public static void showInterstitialAd(string position) { Debug.Log("[ad] interstitial " + position); }
        public static void showFullscreenAd(string position) { Debug.Log("[ad] full-screen video " + position); }

        public static void showRewardedAd(string position)
        {
            Debug.Log("[ad] rewarded video " + position + " watched");
            com.unity3d.player.UnityPlayer.UnitySendMessage(listener, "onRewardedAdVideoComplete", "2");
        }
    }
}

namespace com.changwan.game
{
    public static class Helper
    {
        public static void showBannerAdView() { Debug.Log("[ad] banner view shown"); }
        public static void hideBanner() { Debug.Log("[ad] banner view hidden"); }
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        /// <summary>Delivered at the next frame to the object of that name.</summary>
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            Engine.SendLater(gameObjectName, methodName, message);
        }
    }
}
