/*
 * Drives Appodeal interstitials the same way the banner service does, using a fixed ad type
 * constant and registering itself for interstitial callbacks. Status starts at NotImplemented and
 * each callback replaces it; a failed load or an unready ShowAd publishes LoadFailed without a
 * message and schedules MakeRequestForAd after reloadDelay seconds.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using Obvarex.Modules.AdsCore.Abstract;
using Obvarex.Modules.AdsCore.Structures;
using System;
using UniRx;

namespace Obvarex.Joy.Modules.Advertisement.AppodealService.Code.Services
{
    public class InterstitialServiceAppodeal : IAdService, IInterstitialAdListener
    {
        public IReactiveProperty<AdStatus> Status { get => status; }

        private IReactiveProperty<AdStatus> status = new ReactiveProperty<AdStatus>(new AdStatus(RequestStatus.NotImplemented, "Not implemented")); 
        private IDisposable subscriber;

        private string appKey;
        private int reloadDelay;

        /// <summary>
        /// Ad type code passed to every Appodeal call in this class.
        /// </summary>
        private const int interstitialId = 3;

        public InterstitialServiceAppodeal(string appKey, int reloadDelay)
        {
            this.appKey = appKey;
            this.reloadDelay = reloadDelay;
            Initialize();
        }

        public void Initialize()
        {
            Appodeal.initialize(appKey, interstitialId);
            Appodeal.setInterstitialCallbacks(this);
            // Auto-caching is turned on for interstitials, as for banners; the rewarded service
            // does not set it.
            Appodeal.setAutoCache(interstitialId, true);
        }

        public void MakeRequestForAd()
        {
            Appodeal.initialize(appKey, interstitialId);
            // Drops the timer that triggered this call; only the timer from the latest failure is
            // kept in subscriber.
            subscriber?.Dispose();
        }
        public void ShowAd()
        {
            if (Appodeal.canShow(interstitialId) && Appodeal.isLoaded(interstitialId))
            {
                Appodeal.show(interstitialId);
            }
            else
            {
                // Treating an unready ad as a failed load reuses its retry timer and LoadFailed
                // status.
                onInterstitialFailedToLoad();
            }
        }

        public void onInterstitialLoaded(bool isPrecache)
        {
            status.Value = new AdStatus(RequestStatus.LoadSuccess);
        }

        public void onInterstitialFailedToLoad()
        {
            subscriber = Observable.Timer(TimeSpan.FromSeconds(reloadDelay)).Subscribe(_ => MakeRequestForAd());
            status.Value = new AdStatus(RequestStatus.LoadFailed);
        }

        public void onInterstitialShown()
        {
            status.Value = new AdStatus(RequestStatus.Show);
        }

        public void onInterstitialClosed()
        {
            status.Value = new AdStatus(RequestStatus.Close);
        }

        public void onInterstitialClicked()
        {
            status.Value = new AdStatus(RequestStatus.ShowClicked);
        }

        public void onInterstitialExpired()
        {
            status.Value = new AdStatus(RequestStatus.Expired);
        }
    }
}
