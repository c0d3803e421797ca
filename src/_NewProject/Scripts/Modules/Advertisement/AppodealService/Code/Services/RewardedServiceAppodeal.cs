/*
 * Drives Appodeal rewarded videos with the same load, show and retry pattern as the other
 * services, but without enabling auto-caching. Status starts at NotImplemented; a failed load or
 * an unready ShowAd publishes LoadFailed and re-initializes after reloadDelay seconds. A finished
 * video publishes ShowSuccess, which is the signal observers use for a completed view.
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
    public class RewardedServiceAppodeal : IAdService, IRewardedVideoAdListener
    {
        public IReactiveProperty<AdStatus> Status { get => status; }

        private IReactiveProperty<AdStatus> status = new ReactiveProperty<AdStatus>(new AdStatus(RequestStatus.NotImplemented, "Not implemented"));
        private IDisposable subscriber;

        private string appKey;
        private int reloadDelay;

        /// <summary>
        /// Ad type code passed to every Appodeal call in this class.
        /// </summary>
        private const int rewardedId = 128;

        public RewardedServiceAppodeal(string appKey, int reloadDelay)
        {
            this.appKey = appKey;
            this.reloadDelay = reloadDelay;
            Initialize();
        }

        public void Initialize()
        {
            Appodeal.initialize(appKey, rewardedId);
            Appodeal.setRewardedVideoCallbacks(this);
        }

        public void MakeRequestForAd()
        {
            Appodeal.initialize(appKey, rewardedId);
            subscriber?.Dispose();
        }
        public void ShowAd()
        {
            if (Appodeal.canShow(rewardedId) && Appodeal.isLoaded(rewardedId))
            {
                Appodeal.show(rewardedId);
            }
            else
            {
                // Unready ads follow the failure path, so a Show press with nothing loaded both
                // reports LoadFailed and schedules a retry.
                onRewardedVideoFailedToLoad();
            }
        }


        public void onRewardedVideoLoaded(bool precache)
        {
            status.Value = new AdStatus(RequestStatus.LoadSuccess);
        }

        public void onRewardedVideoFailedToLoad()
        {
            subscriber = Observable.Timer(TimeSpan.FromSeconds(reloadDelay)).Subscribe(_ => MakeRequestForAd());
            status.Value = new AdStatus(RequestStatus.LoadFailed);
        }

        public void onRewardedVideoShown()
        {
            status.Value = new AdStatus(RequestStatus.Show);
        }

        /// <summary>
        /// The reward amount and name are ignored; only the fact that the video finished is
        /// published.
        /// </summary>
        public void onRewardedVideoFinished(double amount, string name)
        {
            status.Value = new AdStatus(RequestStatus.ShowSuccess);
        }

        public void onRewardedVideoClosed(bool finished)
        {
            // When finished is true nothing is published, so the status set by the finish callback
            // stays in place.
            if (!finished)
            {
                status.Value = new AdStatus(RequestStatus.Close);
            }
        }

        public void onRewardedVideoExpired()
        {
            status.Value = new AdStatus(RequestStatus.Expired);
        }
    }
}
