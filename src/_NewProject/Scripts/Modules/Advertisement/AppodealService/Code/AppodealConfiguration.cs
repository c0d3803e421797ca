/*
 * Inspector asset holding the app key, user age, retry delay and banner type that AppodealApi
 * hands to the ad services.
 */
using Obvarex.Joy.Modules.Advertisement.AppodealService.Code.Structures;
using System;
using UnityEngine;

namespace Obvarex.Joy.Modules.Advertisement.AppodealService.Code
{
    [Serializable]
    [CreateAssetMenu(fileName = "AppodealConfiguration", menuName = "AppodealConfiguration")]
    public class AppodealConfiguration : ScriptableObject
    {
        public string AppId = "YOUR_APPODEAL_APP_KEY";
        public int Age = 25;
        /// <summary>
        /// Seconds each service waits after a failed load before requesting again.
        /// </summary>
        public int ReloadDelay = 10;
        [Space]
        [Header("Choose the banner size")]
        public BannerType BannerType = BannerType.BANNER;
    }
}
