/*
 * One ad kind: a settable observable status and a show request.
 */
using Obvarex.Modules.AdsCore.Structures;
using UniRx;

namespace Obvarex.Modules.AdsCore.Abstract
{
    public interface IAdService
    {
        IReactiveProperty<AdStatus> Status { get; }

        void ShowAd();
    }
}
