/*
 * Inspector-assigned references to the window's four ad buttons and error panel, which
 * AppodealClient wires up after instantiating the prefab.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obvarex.Joy.Modules.Advertisement.AppodealService.Code.UI
{
    public class AppodealWindow : MonoBehaviour
    {
        public Button ShowBannerBtn;
        public Button HideBannerBtn;
        public Button ShowRewardBtn;
        public Button ShowInterstitialBtn;

        [Space]
        public GameObject ErrorPanel;
        public Text ErrorText;
        public Button CloseErrorPanelBtn;
    }
}
