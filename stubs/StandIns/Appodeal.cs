// Stand-in for the Appodeal SDK, an ad service that can't be reached here: the members the module calls.
// An ad type is the int that a service passes: 3 interstitial, 128 rewarded video, any other a banner.
// initialize loads one ad of its type when the app key isn't empty, and show plays it as a user would see it.
using AppodealAds.Unity.Common;
using System;
using System.Collections.Generic;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        private const int interstitial = 3;
        private const int rewardedVideo = 128;

        // Initialized ad types, each with whether an ad of it waits to be shown.
        private static readonly Dictionary<int, bool> loaded = new Dictionary<int, bool>();
        private static IBannerAdListener bannerListener;
        private static IInterstitialAdListener interstitialListener;
        private static IRewardedVideoAdListener rewardedVideoListener;

        public static void initialize(string appKey, int adTypes)
        {
            loaded[adTypes] = !string.IsNullOrEmpty(appKey);
            if (!loaded[adTypes])
            {
                return;
            }
            switch (adTypes)
            {
                case interstitial:
                    interstitialListener?.onInterstitialLoaded(false);
                    break;
                case rewardedVideo:
                    rewardedVideoListener?.onRewardedVideoLoaded(false);
                    break;
                default:
                    bannerListener?.onBannerLoaded(false);
                    break;
            }
        }

        public static bool canShow(int adTypes)
        {
            return loaded.ContainsKey(adTypes);
        }

        public static bool isLoaded(int adTypes)
        {
            return loaded.TryGetValue(adTypes, out bool isLoaded) && isLoaded;
        }

        /// <summary>
        /// Plays the ad whether or not initialize loaded one, and for a banner leaves its loaded
        /// flag as it is; the SDK shows nothing when no ad of that type is loaded.
        /// </summary>
        public static void show(int adTypes)
        {
            Console.WriteLine($"Appodeal: ad type {adTypes} shown");
            switch (adTypes)
            {
                case interstitial:
                    loaded[adTypes] = false;
                    interstitialListener?.onInterstitialShown();
                    interstitialListener?.onInterstitialClosed();
                    break;
                case rewardedVideo:
                    loaded[adTypes] = false;
                    rewardedVideoListener?.onRewardedVideoShown();
                    rewardedVideoListener?.onRewardedVideoFinished(1, "reward");
                    rewardedVideoListener?.onRewardedVideoClosed(true);
                    break;
                default:
                    bannerListener?.onBannerShown();
                    break;
            }
        }

        public static void hide(int adTypes)
        {
            Console.WriteLine($"Appodeal: ad type {adTypes} hidden");
        }

        public static void setBannerCallbacks(IBannerAdListener listener)
        {
            bannerListener = listener;
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            interstitialListener = listener;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedVideoListener = listener;
        }

        /// <summary>
        /// Ignores both arguments and never reloads after show; with the SDK, auto-caching turned
        /// on loads a new ad after one is shown.
        /// </summary>
        public static void setAutoCache(int adTypes, bool autoCache)
        {
        }

        public static void disableLocationPermissionCheck()
        {
        }

        public static void disableWriteExternalStoragePermissionCheck()
        {
        }

        public static void setTriggerOnLoadedOnPrecache(int adTypes, bool onLoadedTriggerBoth)
        {
        }

        public static void muteVideosIfCallsMuted(bool value)
        {
        }
    }

    public class UserSettings
    {
        /// <summary>
        /// setAge and setUserId drop their arguments here, while the SDK passes them on for ad
        /// targeting.
        /// </summary>
        public UserSettings setAge(int age)
        {
            return this;
        }

        public UserSettings setUserId(string id)
        {
            return this;
        }
    }
}

namespace AppodealAds.Unity.Common
{
    public interface IBannerAdListener
    {
        void onBannerLoaded(bool isPrecache);
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
        void onBannerExpired();
    }

    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded(bool isPrecache);
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
        void onInterstitialExpired();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool precache);
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(double amount, string name);
        void onRewardedVideoClosed(bool finished);
        void onRewardedVideoExpired();
    }
}
