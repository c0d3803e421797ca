using AppodealAds.Unity.Api;
using LunarConsolePlugin;
using Obvarex.Joy.Modules.Advertisement.AppodealService.Code;
using Obvarex.Joy.Modules.Advertisement.AppodealService.Code.Services;
using Obvarex.Joy.Modules.Advertisement.AppodealService.Code.Structures;
using Obvarex.Modules.AdsCore.Structures;
using System.Collections.Generic;
using System.Threading;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace AppodealService.Tests
{
    // One class, so that no two tests share the static SDK stand-in at once.
    public class AppodealTests
    {
        /// <summary>
        /// The default key is non-empty, which the stub's initialize needs to load an ad.
        /// </summary>
        private static AppodealApi MakeApi(string appId = "key", BannerType bannerType = BannerType.BANNER)
        {
            var configuration = new AppodealConfiguration();
            configuration.AppId = appId;
            configuration.BannerType = bannerType;
            configuration.ReloadDelay = 0;
            return new AppodealApi(configuration);
        }

        private static List<RequestStatus> Record(IReadOnlyReactiveProperty<AdStatus> status)
        {
            var statuses = new List<RequestStatus>();
            status.Subscribe(value => statuses.Add(value.Status));
            return statuses;
        }

        [Fact]
        public void BannerOfTheConfiguredTypeIsShownThenHidden()
        {
            AppodealApi api = MakeApi(bannerType: BannerType.BANNER_TOP);
            // The stub keys loaded flags by the int passed to initialize, so this checks that the
            // configured banner type reached it.
            Assert.True(Appodeal.isLoaded((int)BannerType.BANNER_TOP));

            api.ShowBannerAd();
            Assert.Equal(RequestStatus.Show, api.BannerAdStatus.Value.Status);
            api.HideBannerAd();
            // The stub's hide only logs and calls no listener, so Close must be set by the api
            // itself.
            Assert.Equal(RequestStatus.Close, api.BannerAdStatus.Value.Status);
        }

        [Fact]
        public void RewardedVideoIsWatchedThenSpentUntilTheNewRequest()
        {
            AppodealApi api = MakeApi();

            api.ShowRewardedAd();
            Assert.Equal(RequestStatus.ShowSuccess, api.RewardedAdStatus.Value.Status);
            List<RequestStatus> statuses = Record(api.RewardedAdStatus);
            // The first show spent the stub's one loaded ad, so this one is expected to report
            // LoadFailed, then a reload LoadSuccess, possibly after returning; hence the wait.
            api.ShowRewardedAd();
            Assert.True(SpinWait.SpinUntil(() => statuses.Count == 3, 5000));
            Assert.Equal(new[] { RequestStatus.ShowSuccess, RequestStatus.LoadFailed, RequestStatus.LoadSuccess }, statuses);
        }

        [Fact]
        public void InterstitialIsShownThenClosed()
        {
            AppodealApi api = MakeApi();
            List<RequestStatus> statuses = Record(api.InterstitialAdStatus);

            api.ShowInterstitialAd();
            // NotImplemented is the status before any show; the stub's show then calls
            // onInterstitialShown and onInterstitialClosed.
            Assert.Equal(new[] { RequestStatus.NotImplemented, RequestStatus.Show, RequestStatus.Close }, statuses);
        }

        [Fact]
        public void BannerFailsToLoadWithAnEmptyAppId()
        {
            AppodealApi api = MakeApi(appId: "");

            api.ShowBannerAd();
            // AdStatus is a struct, so Equal compares status and message.
            Assert.Equal(new AdStatus(RequestStatus.LoadFailed, "Banner Load Failed"), api.BannerAdStatus.Value);
        }

        [Fact]
        public void ServicesTurnCallbacksIntoStatuses()
        {
            var banner = new BannerServiceAppodeal("key", BannerType.BANNER, 0);
            var interstitial = new InterstitialServiceAppodeal("key", 0);
            var rewarded = new RewardedServiceAppodeal("key", 0);

            banner.onBannerClicked();
            interstitial.onInterstitialClicked();
            Assert.Equal(RequestStatus.ShowClicked, banner.Status.Value.Status);
            Assert.Equal(RequestStatus.ShowClicked, interstitial.Status.Value.Status);
            banner.onBannerExpired();
            interstitial.onInterstitialExpired();
            rewarded.onRewardedVideoExpired();
            Assert.Equal(RequestStatus.Expired, banner.Status.Value.Status);
            Assert.Equal(RequestStatus.Expired, interstitial.Status.Value.Status);
            Assert.Equal(RequestStatus.Expired, rewarded.Status.Value.Status);
            // A finished close keeps Expired; only an unfinished one is expected to give Close.
            rewarded.onRewardedVideoClosed(true);
            Assert.Equal(RequestStatus.Expired, rewarded.Status.Value.Status);
            rewarded.onRewardedVideoClosed(false);
            Assert.Equal(RequestStatus.Close, rewarded.Status.Value.Status);
        }

        [Fact]
        public void PlayerStartsTheClientWithItsWindow()
        {
            // GameObject.Find returns the first match in a static list, so a second scene in one
            // run would leave these lookups on the first.
            UnityPlayer.Player.StartScene(null);
            GameObject errorPanel = GameObject.Find("ErrorPanel");
            Assert.False(errorPanel.activeSelf);

            GameObject.Find("ShowRewardBtn").GetComponent<Button>().Click();
            // The first click spends the stub's loaded rewarded ad; after the second the error
            // panel is expected to be open.
            GameObject.Find("ShowRewardBtn").GetComponent<Button>().Click();
            Assert.True(errorPanel.activeSelf);
            GameObject.Find("CloseErrorPanelBtn").GetComponent<Button>().Click();
            Assert.False(errorPanel.activeSelf);

            LunarConsole.Actions["Hide UI"]();
            Assert.False(GameObject.Find("AppodealWindow").activeSelf);
            LunarConsole.Actions["Show UI"]();
            Assert.True(GameObject.Find("AppodealWindow").activeSelf);
        }
    }
}
