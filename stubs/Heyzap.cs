// Stand-in for the Heyzap ads SDK (an ad service): not the SDK. A fetched ad is available; Show
// reports "show" at once and its result on the next frame; every call is written to the log.
using System;
using UnityEngine;

namespace Heyzap
{
    public class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public delegate void NetworkCallbackListener(string network, string callback);
        static NetworkCallbackListener myNetworkListener;

        // A start is a new session: no banner is shown yet.
        public static void Start(string publisherId, int options) { HZBannerAd.myIsShown = false; Engine.Print("ads: start"); }
        public static void ShowMediationTestSuite() { Engine.Print("ads: test suite"); }
        public static void ShowDebugLogs() { Engine.Print("ads: debug logs"); }
        public static void SetNetworkCallbackListener(NetworkCallbackListener listener) { myNetworkListener = listener; }
    }

    public class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static AdDisplayListener myListener;
        static bool myIsAvailable;

        public static void SetDisplayListener(AdDisplayListener listener) { myListener = listener; }
        public static void Fetch() { myIsAvailable = true; }
        public static bool IsAvailable() { return myIsAvailable; }
        public static void Show()
        {
            AdDisplayListener _listener = myListener;
            myIsAvailable = false;
            HZPlayer.Play("interstitial", (state, tag) => { if (_listener != null) _listener(state, tag); }, "hide");
        }
    }

    public class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static AdDisplayListener myListener;
        static bool myIsAvailable;

        public static void SetDisplayListener(AdDisplayListener listener) { myListener = listener; }
        public static void Fetch() { myIsAvailable = true; }
        public static bool IsAvailable() { return myIsAvailable; }
        public static void Show()
        {
            AdDisplayListener _listener = myListener;
            myIsAvailable = false;
            HZPlayer.Play("video", (state, tag) => { if (_listener != null) _listener(state, tag); }, "incentivized_result_complete");
        }
    }

    // Shows a fetched ad, which is then used up: "show" at once, its result on the next frame.
    static class HZPlayer
    {
        internal static void Play(string kind, Action<string, string> listener, string result)
        {
            Engine.Print("ads: show " + kind);
            listener("show", kind);
            Engine.Later(() => { Engine.Print("ads: " + kind + " " + result); listener(result, kind); });
        }
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_BOTTOM = "bottom";
        public string Position;
    }

    public class HZBannerAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static AdDisplayListener myListener;
        internal static bool myIsShown;

        public static void SetDisplayListener(AdDisplayListener listener) { myListener = listener; }

        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            Engine.Print("ads: banner " + options.Position);
            // A banner loads once each time it is asked for while not shown.
            if (!myIsShown) Engine.Later(() => { if (myListener != null) myListener("loaded", ""); });
            myIsShown = true;
        }
        public static void Hide() { myIsShown = false; Engine.Print("ads: banner hidden"); }
        public static void Destroy() { myIsShown = false; Engine.Print("ads: banner destroyed"); }

        public static bool GetCurrentBannerDimensions(ref Rect banner)
        {
            if (myIsShown) banner = new Rect(0, 0, Screen.width, 100);
            return myIsShown;
        }
    }
}
