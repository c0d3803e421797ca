/*
 * Drives Appodeal banners through the SDK's static calls and registers itself as the banner
 * callback listener. Every callback, and Hide, replaces Status with a new AdStatus, starting from
 * NotImplemented. A failed load, or a ShowAd call while the banner is not ready, publishes
 * LoadFailed and starts a timer of reloadDelay seconds that calls MakeRequestForAd to initialize
 * again.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using Obvarex.Modules.AdsCore.Abstract;
using Obvarex.Modules.AdsCore.Structures;
using System;
using UniRx;
using UnityEngine;

namespace Obvarex.Joy.Modules.Advertisement.AppodealService.Code.Services
{
    public class BannerServiceAppodeal : IBannerService, IBannerAdListener
    {
        public IReactiveProperty<AdStatus> Status { get => status; }

        private IReactiveProperty<AdStatus> status = new ReactiveProperty<AdStatus>(new AdStatus(RequestStatus.NotImplemented, "Not implemented"));
        private IDisposable subscriber;

        private string appKey;
        private int bannerType;
        private int reloadDelay;

        public BannerServiceAppodeal(string appKey, Structures.BannerType bannerType, int reloadDelay)
        {
            this.appKey = appKey;
            // The enum's numeric value is the ad type code passed to every Appodeal call here.
            this.bannerType = (int)bannerType;
            this.reloadDelay = reloadDelay;
            Initialize();
        }
        
        public void Initialize()
        {
            Appodeal.initialize(appKey, bannerType);
            Appodeal.setBannerCallbacks(this);
            Appodeal.setAutoCache(bannerType, true);
        }

        public void MakeRequestForAd()
        {
            Appodeal.initialize(appKey, bannerType);
            // Disposes the retry timer; since each failure overwrites subscriber, only the most
            // recent timer is held.
            subscriber?.Dispose();
        }
        public void ShowAd()
        {
            // Falls back to the failure path when the banner cannot be shown yet; with ReloadDelay
            // 10, the request is sent again 10 seconds later.
            if (Appodeal.canShow(bannerType) && Appodeal.isLoaded(bannerType))
            {
                Appodeal.show(bannerType);
            }
            else
            {
                onBannerFailedToLoad();
            }
        }
        public void HideAd()
        {
            Appodeal.hide(bannerType);
            // Close is set here directly rather than from a listener callback.
            status.Value = new AdStatus(RequestStatus.Close);
        }

        public void onBannerLoaded(bool isPrecache)
        {
            status.Value = new AdStatus(RequestStatus.LoadSuccess);
        }

        public void onBannerFailedToLoad()
        {
            subscriber = Observable.Timer(TimeSpan.FromSeconds(reloadDelay)).Subscribe(_ => MakeRequestForAd());
            status.Value = new AdStatus(RequestStatus.LoadFailed, "Banner Load Failed");
        }

        public void onBannerShown()
        {
            status.Value = new AdStatus(RequestStatus.Show);
        }

        public void onBannerClicked()
        {
            status.Value = new AdStatus(RequestStatus.ShowClicked);
        }

        public void onBannerExpired()
        {
            status.Value = new AdStatus(RequestStatus.Expired);
        }
    }
}
