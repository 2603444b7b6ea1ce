// Stand-in for the maker's plugin core (YManager): the real one hands every call to native Android
// code (ads, store rating, the maker's site, popups, toasts, banners). None of that exists here, so
// each call prints one line saying what the plugin would do; no ad is shown and no reward granted.
using CyraTo.Common;
using UnityEngine;

public static class YManager
{
    public enum BannerGravity
    {
        TopLeft,
        TopCenter,
        TopRight,
        Center,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    private static GameObject m_objBase;

    /// <summary>
    /// Makes the plugin's base object once; true only for the call that made it.
    /// </summary>
    public static bool Create()
    {
        if (m_objBase)
        {
            f_Say("Create: base object already made");
            return false;
        }
        m_objBase = new GameObject("YManager");
        f_Say("Create: base object made");
        return true;
    }

    public static void InterstitialShow()
    {
        f_Say("InterstitialShow: no ad network here, nothing shown");
        f_ShowError(AdUnitType.Interstitial);
    }

    public static void RewardShow(GameObject _objTarget, string _method, string _key, string _value)
    {
        f_Say("RewardShow: no ad network here, not rewarded (" + _key + "=" + _value + ")");
        f_ShowError(AdUnitType.Reward);
        _objTarget.SendMessage(_method, new object[] { false, _key, _value });
    }

    public static void RateApp()
    {
        f_Say("RateApp: would open the store's rating page");
    }

    public static void OpenSite()
    {
        f_Say("OpenSite: would open the maker's web site");
    }

    public static void MoreGames()
    {
        f_Say("MoreGames: would open the maker's games in the store");
    }

    public static void AppTryExit()
    {
        f_Say("AppTryExit: the app closes");
        Application.Quit();
    }

    public static void ToastShow(int _duration, string _text)
    {
        f_Say("ToastShow: would show toast \"" + _text + "\" (duration " + _duration + ")");
    }

    public static void BannerShow()
    {
        f_Say("BannerShow: would show the banner");
    }

    public static void BannerHide()
    {
        f_Say("BannerHide: would hide the banner");
    }

    public static void BannerSetBackground(bool _state)
    {
        f_Say("BannerSetBackground: banner background " + (_state ? "on" : "off"));
    }

    public static void BannerSetBackgroundColor(Color _color)
    {
        f_Say("BannerSetBackgroundColor: banner background colour " + Extra.GetColorConversion(_color));
    }

    public static void BannerSetGravity(BannerGravity _gravity)
    {
        f_Say("BannerSetGravity: banner placed " + _gravity);
    }

    public static void PopupsShow(string _tag, string _title, string _message, string _ok)
    {
        f_Say("PopupsShow: would show popup " + _tag + " \"" + _title + "\" \"" + _message + "\" [" + _ok + "]");
    }

    public static void PopupsShow(string _tag, string _title, string _message, string _ok, string _cancel)
    {
        f_Say("PopupsShow: would show popup " + _tag + " \"" + _title + "\" \"" + _message + "\" [" + _ok + "] [" + _cancel + "]");
    }

    public static void PopupsShow(string _tag, string _title, string _message, string _ok, string _cancel, string _neutral)
    {
        f_Say("PopupsShow: would show popup " + _tag + " \"" + _title + "\" \"" + _message + "\" [" + _ok + "] [" + _cancel + "] [" + _neutral + "]");
    }

    private static void f_ShowError(AdUnitType _adUnitType)
    {
        ((CyraTo.Core.AdUnitNotifier)CyraTo.Core.YSDK.GetNotifiers()).f_RaiseShowError(new EventParamsAd((int)AdUnitNetwork.AdMob, _adUnitType, 0));
    }

    private static void f_Say(string _line)
    {
        Debug.Log("[plugin] " + _line);
    }
}
