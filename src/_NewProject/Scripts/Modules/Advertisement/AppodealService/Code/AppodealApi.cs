/*
 * Exposes banner, rewarded and interstitial ads through one IAdApi backed by the Appodeal SDK. The
 * constructor stores the configuration and runs Initialize, which applies global Appodeal
 * settings, builds one service per ad kind and copies each service's Status stream into this
 * class's own reactive properties. Callers read those properties to follow request results and
 * call the Show/Hide methods, which forward straight to the matching service, so they depend on
 * Initialize having already created the services.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using Obvarex.Joy.Modules.Advertisement.AppodealService.Code.Services;
using Obvarex.Modules.AdsCore.Abstract;
using System;
using UniRx;
using UnityEngine;


namespace Obvarex.Joy.Modules.Advertisement.AppodealService.Code
{
    public class AppodealApi : IAdApi
    {
        public IReadOnlyReactiveProperty<Obvarex.Modules.AdsCore.Structures.AdStatus> BannerAdStatus 
        {
            get
            {
                // Reports NotImplemented while no banner service exists; once Initialize has run,
                // the property instead carries whatever the banner service last published.
                if (bannerService == null)
                {
                    bannerAdStatus.Value = new Obvarex.Modules.AdsCore.Structures.AdStatus(Obvarex.Modules.AdsCore.Structures.RequestStatus.NotImplemented, "Not Implemented");
                }
                return bannerAdStatus;
            }
        }

        public IReadOnlyReactiveProperty<Obvarex.Modules.AdsCore.Structures.AdStatus> RewardedAdStatus 
        {
            get
            {
                if (rewardedService == null)
                {
                    rewardedAdStatus.Value = new Obvarex.Modules.AdsCore.Structures.AdStatus(Obvarex.Modules.AdsCore.Structures.RequestStatus.NotImplemented, "Not Implemented");
                }
                return rewardedAdStatus;
            }
        }
        public IReadOnlyReactiveProperty<Obvarex.Modules.AdsCore.Structures.AdStatus> InterstitialAdStatus
        {
            get
            {
                if (interstitialService == null)
                {
                    interstitialAdStatus.Value = new Obvarex.Modules.AdsCore.Structures.AdStatus(Obvarex.Modules.AdsCore.Structures.RequestStatus.NotImplemented, "Not Implemented");
                }
                return interstitialAdStatus;
            }
        }

        /// <summary>
        /// Source of the app key, user age, banner type and reload delay; read only by Initialize.
        /// </summary>
        private readonly AppodealConfiguration configuration;
        private IBannerService bannerService;
        private IAdService rewardedService;
        private IAdService interstitialService;

        /// <summary>
        /// Created without a value; the subscriptions in Initialize fill them, and the getters
        /// above may overwrite them with NotImplemented.
        /// </summary>
        private ReactiveProperty<Obvarex.Modules.AdsCore.Structures.AdStatus> bannerAdStatus = new ReactiveProperty<Obvarex.Modules.AdsCore.Structures.AdStatus>();
        private ReactiveProperty<Obvarex.Modules.AdsCore.Structures.AdStatus> rewardedAdStatus = new ReactiveProperty<Obvarex.Modules.AdsCore.Structures.AdStatus>();
        private ReactiveProperty<Obvarex.Modules.AdsCore.Structures.AdStatus> interstitialAdStatus = new ReactiveProperty<Obvarex.Modules.AdsCore.Structures.AdStatus>();

        public AppodealApi(AppodealConfiguration configuration)
        {
            this.configuration = configuration;
            // Runs Initialize here so the services are in place before any Show or Hide call
            // reaches them.
            Initialize();
        }

        public void Initialize()
        {
            UserSettings userSettings = new UserSettings()
                .setAge(configuration.Age)
                .setUserId("TestUser#1234");

            // SDK-wide settings, applied before any service calls Appodeal.initialize in its
            // constructor.
            Appodeal.disableLocationPermissionCheck();
            Appodeal.disableWriteExternalStoragePermissionCheck();
            Appodeal.setTriggerOnLoadedOnPrecache(3, true);
            Appodeal.muteVideosIfCallsMuted(true);

            bannerService = new BannerServiceAppodeal(configuration.AppId, configuration.BannerType, configuration.ReloadDelay);
            rewardedService = new RewardedServiceAppodeal(configuration.AppId, configuration.ReloadDelay);
            interstitialService = new InterstitialServiceAppodeal(configuration.AppId, configuration.ReloadDelay);

            // Each subscription copies every status a service publishes into the matching property
            // here. A ReactiveProperty hands its current value to a new subscriber, so each
            // service's starting NotImplemented status is copied at once.
            bannerService.Status.Subscribe(value => bannerAdStatus.Value = value);
            rewardedService.Status.Subscribe(value => rewardedAdStatus.Value = value);
            interstitialService.Status.Subscribe(value => interstitialAdStatus.Value = value);
        }

        public void ShowBannerAd()
        {
            bannerService.ShowAd();
        }
        public void HideBannerAd()
        {
            bannerService.HideAd();
        }
        public void ShowRewardedAd()
        {
            rewardedService.ShowAd();
        }
        public void ShowInterstitialAd()
        {
            interstitialService.ShowAd();
        }
    }
}
