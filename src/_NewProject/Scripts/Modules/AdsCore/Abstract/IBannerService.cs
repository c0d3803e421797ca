/*
 * An ad service whose ad can also be hidden again.
 */
namespace Obvarex.Modules.AdsCore.Abstract
{
    public interface IBannerService : IAdService
    {
        void HideAd();
    }
}
