/*
 * One entry point for three ad kinds, each with a read-only observable status; only banners can be
 * hidden as well as shown.
 */
using Obvarex.Modules.AdsCore.Structures;
using UniRx;

namespace Obvarex.Modules.AdsCore.Abstract
{
    public interface IAdApi
    {
        IReadOnlyReactiveProperty<AdStatus> BannerAdStatus { get; }
        IReadOnlyReactiveProperty<AdStatus> RewardedAdStatus { get; }
        IReadOnlyReactiveProperty<AdStatus> InterstitialAdStatus { get; }

        void ShowBannerAd();
        void HideBannerAd();
        void ShowRewardedAd();
        void ShowInterstitialAd();
    }
}
