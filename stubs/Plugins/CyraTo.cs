// Stand-in for the plugin core's ad types (CyraTo.Common, CyraTo.Core, CyraTo.Data): the enums, the
// notifier the plugin shares and the ad-unit data interface. The real notifier is fed by native
// Android code; here only the YManager stand-in raises it, when it finds no ad network.
using System;

namespace CyraTo.Common
{
    public enum AdUnitNetwork
    {
        AdMob,
        Facebook,
        UnityAds,
        Chartboost
    }

    public enum AdUnitType
    {
        Banner,
        Interstitial,
        Reward,
        Native
    }

    public interface IAdUnitNotifier
    {
        event EventHandler<EventParamsAd> AdLoaded;
        event EventHandler<EventParamsAd> AdFailedToLoad;
        event EventHandler<EventParamsAd> AdShowing;
        event EventHandler<EventParamsAd> AdShowError;
        event EventHandler<EventParamsAd> AdClosed;
        event EventHandler<EventParamsAd> AdLeavingApp;
        event EventHandler<EventParamsAd> AdStarted;
        event EventHandler<EventParamsAd> AdRewarded;
    }
}

namespace CyraTo.Core
{
    using CyraTo.Common;

    public static class YSDK
    {
        private static readonly AdUnitNotifier mc_notifier = new AdUnitNotifier();

        public static IAdUnitNotifier GetNotifiers()
        {
            return mc_notifier;
        }
    }

    public class AdUnitNotifier : IAdUnitNotifier
    {
        public event EventHandler<EventParamsAd> AdLoaded;
        public event EventHandler<EventParamsAd> AdFailedToLoad;
        public event EventHandler<EventParamsAd> AdShowing;
        public event EventHandler<EventParamsAd> AdShowError;
        public event EventHandler<EventParamsAd> AdClosed;
        public event EventHandler<EventParamsAd> AdLeavingApp;
        public event EventHandler<EventParamsAd> AdStarted;
        public event EventHandler<EventParamsAd> AdRewarded;

        public void f_RaiseShowError(EventParamsAd _paramsAd)
        {
            AdShowError?.Invoke(this, _paramsAd);
        }
    }
}

namespace CyraTo.Data
{
    public interface IAdUnitData
    {
        string GetUrlSite();
        string GetUrlRate();
        string GetUrlMoreGames();
        string[] GetAdmobBanner();
        string[] GetAdmobInterstitial();
        string[] GetAdmobReward();
        string[] GetAdmobNative();
        string[] GetFacebookBanner();
        string[] GetFacebookInterstitial();
        string GetUnityAdsStore();
        string GetChartboostIdApp();
        string GetChartboostSignature();
        string GetStoreIdentifier();
    }
}
