/*
 * Demo MonoBehaviour that builds an AppodealApi from an inspector-assigned configuration in Start,
 * subscribes to its three status streams, registers two Lunar Console actions and instantiates a
 * control window. Window buttons call the API's show/hide methods; ad results flow back only
 * through the status streams, where failures open the window's error panel with the status message
 * and successes are logged.
 */
using LunarConsolePlugin;
using Obvarex.Joy.Modules.Advertisement.AppodealService.Code.UI;
using Obvarex.Modules.AdsCore.Abstract;
using UniRx;
using UnityEngine;

namespace Obvarex.Joy.Modules.Advertisement.AppodealService.Code.Example
{
    public class AppodealClient : MonoBehaviour
    {
        [SerializeField] private AppodealConfiguration configuration;

        private IAdApi api;
        private AppodealWindow window;
        /// <summary>
        /// Resources path of the window prefab loaded by LoadWindow.
        /// </summary>
        private string windowLoadPath = "AppodealWindow";

        /// <summary>
        /// Order matters for the handlers below: they use window, which LoadWindow assigns last, so
        /// a failure status that reached them before then would find window null.
        /// </summary>
        private void Start()
        {
            api = new AppodealApi(configuration);
            RegisterStatusObservation();
            RegisterLunar();
            LoadWindow();
        }
        private void RegisterStatusObservation()
        {
            // Simple example of checkup if ad was requested successfuly

            api.RewardedAdStatus.ObserveOnMainThread().Where(value => value.Status == Obvarex.Modules.AdsCore.Structures.RequestStatus.ShowSuccess).Subscribe(_ => Debug.Log("Rewarded show success!"));
            // Rewarded success is keyed to ShowSuccess, which the rewarded service raises when the
            // video finishes, while interstitial success is keyed to Show, raised as soon as it
            // appears.
            api.InterstitialAdStatus.ObserveOnMainThread().Where(value => value.Status == Obvarex.Modules.AdsCore.Structures.RequestStatus.Show).Subscribe(_ => Debug.Log("Interstitial show success!"));
            // NotImplemented is filtered out so the placeholder status that every service starts
            // with never opens the error panel. For example, pressing Show Banner before a banner
            // has loaded yields LoadFailed with "Banner Load Failed", which becomes the panel's
            // text.
            api.BannerAdStatus.ObserveOnMainThread().Where(value => value.Status != Obvarex.Modules.AdsCore.Structures.RequestStatus.NotImplemented).Do(value =>
            {
                if (value.Status ==  Obvarex.Modules.AdsCore.Structures.RequestStatus.LoadFailed 
                    || value.Status == Obvarex.Modules.AdsCore.Structures.RequestStatus.InvalidRequest 
                    || value.Status == Obvarex.Modules.AdsCore.Structures.RequestStatus.NoAds)
                {
                    window.ErrorPanel.SetActive(true);
                    window.ErrorText.text = value.ErrorMessage;
                }
                if (value.Status == Obvarex.Modules.AdsCore.Structures.RequestStatus.Show)
                {
                    Debug.Log("Banner show success!");
                }
            }).Subscribe();

            api.InterstitialAdStatus.ObserveOnMainThread().Where(value => value.Status != Obvarex.Modules.AdsCore.Structures.RequestStatus.NotImplemented).Do(value =>
            {
                if (value.Status == Obvarex.Modules.AdsCore.Structures.RequestStatus.LoadFailed 
                    || value.Status == Obvarex.Modules.AdsCore.Structures.RequestStatus.InvalidRequest 
                    || value.Status == Obvarex.Modules.AdsCore.Structures.RequestStatus.NoAds)
                {
                    window.ErrorPanel.SetActive(true);
                    window.ErrorText.text = value.ErrorMessage;
                }
            }).Subscribe();

            api.RewardedAdStatus.ObserveOnMainThread().Where(value => value.Status != Obvarex.Modules.AdsCore.Structures.RequestStatus.NotImplemented).Do(value =>
            {
                if (value.Status == Obvarex.Modules.AdsCore.Structures.RequestStatus.LoadFailed
                    || value.Status == Obvarex.Modules.AdsCore.Structures.RequestStatus.InvalidRequest
                    || value.Status == Obvarex.Modules.AdsCore.Structures.RequestStatus.NoAds)
                {
                    window.ErrorPanel.SetActive(true);
                    window.ErrorText.text = value.ErrorMessage;
                }
            }).Subscribe();
        }

        private void RegisterLunar()
        {
            LunarConsole.RegisterAction("Show UI", ShowUI);
            LunarConsole.RegisterAction("Hide UI", HideUI);
        }
        private void LoadWindow()
        {
            // The prefab must exist at windowLoadPath in a Resources folder and carry an
            // AppodealWindow component.
            GameObject windowGO = Instantiate(Resources.Load(windowLoadPath)) as GameObject;
            window = windowGO.GetComponent<AppodealWindow>();

            // The error panel starts hidden; the status handlers show it and the close button
            // hides it again.
            window.ErrorPanel.SetActive(false);

            window.CloseErrorPanelBtn.OnClickAsObservable().Subscribe(_ => window.ErrorPanel.SetActive(false));
            // Each button forwards to the API with no result check; outcomes arrive later through
            // the status streams.
            window.ShowBannerBtn.OnClickAsObservable().Subscribe(_ => api.ShowBannerAd());
            window.HideBannerBtn.OnClickAsObservable().Subscribe(_ => api.HideBannerAd());
            window.ShowRewardBtn.OnClickAsObservable().Subscribe(_ => api.ShowRewardedAd());
            window.ShowInterstitialBtn.OnClickAsObservable().Subscribe(_ => api.ShowInterstitialAd());
        }
        private void ShowUI()
        {
            window.gameObject.SetActive(true);
        }
        private void HideUI()
        {
            window.gameObject.SetActive(false);
        }
    }
}
