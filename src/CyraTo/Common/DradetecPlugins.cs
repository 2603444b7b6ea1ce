/*
 * Defines the payload passed with ad events, a set of string constants naming Java classes, and
 * Notifier, a base class that subscribes to every ad event on the notifier returned by
 * YSDK.GetNotifiers. Subclasses override only the handlers they need; the base handlers do
 * nothing.
 */
using System;
using UnityEngine;

namespace CyraTo.Common
{
	public class EventParamsAd : System.EventArgs
	{
		private AdUnitNetwork m_adUnitNetwork;
        private AdUnitType    m_adUnitType;
        private int           m_adUnitIndex;

        public EventParamsAd(int _adUnitNetwork, AdUnitType _adUnitType, int _adUnitIndex)
        {
            // The network arrives as an int and is cast without a range check, so any int becomes
            // an AdUnitNetwork value, named or not.
            m_adUnitNetwork = (AdUnitNetwork) _adUnitNetwork;
            m_adUnitType = _adUnitType;
            m_adUnitIndex = _adUnitIndex;
        }

        public AdUnitNetwork s_adUnitNetwork
        {
            get
            {
                    return this.m_adUnitNetwork;
            }
            private set
            {
                this.m_adUnitNetwork = value;
            }
        }

        public AdUnitType s_adUnitType
        {
            get
            {
                return this.m_adUnitType;
            }
            private set
            {
                this.m_adUnitType = value;
            }
        }

        public int s_adUnitIndex
        {
            get
            {
                return this.m_adUnitIndex;
            }
            private set
            {
                this.m_adUnitIndex = value;
            }
        }
    }

    internal class Utils
    {
        /// <summary>
        /// Strings in fully qualified Java class name form; the first is Unity's Android player
        /// class.
        /// </summary>
        public const string unityPlayer                 = "com.unity3d.player.UnityPlayer";
        public const string dradetecPluginClassName         = "com.selteto.yovoplugin.DradetecSDK";
        public const string IAdUnitOnMethod             = "com.selteto.yovoplugin.IAdNotifier";
        public const string Support                     = "com.syvador.support.Support";
        public const string IPopups                 = "com.syvador.support.IPopups";
    }

    public class Notifier
    {
        public IAdUnitNotifier                          mc_notifier;

        /// <summary>
        /// Subscription happens in the constructor, so each Notifier instance adds its own handlers
        /// and every instance receives each event. The handlers are virtual, so the overrides of a
        /// subclass are what end up attached.
        /// </summary>
        public Notifier()
        {
            this.mc_notifier = CyraTo.Core.YSDK.GetNotifiers();
            this.mc_notifier.AdLoaded += new EventHandler<EventParamsAd>(OnAdLoaded);
            this.mc_notifier.AdFailedToLoad += new EventHandler<EventParamsAd>(OnAdFailedToLoad);
            this.mc_notifier.AdShowing += new EventHandler<EventParamsAd>(OnAdShowing);
            this.mc_notifier.AdShowError += new EventHandler<EventParamsAd>(OnAdShowError);
            this.mc_notifier.AdClosed += new EventHandler<EventParamsAd>(OnAdClosed);
            this.mc_notifier.AdLeavingApp += new EventHandler<EventParamsAd>(OnAdLeavingApp);
            this.mc_notifier.AdStarted += new EventHandler<EventParamsAd>(OnAdStarted);
            this.mc_notifier.AdRewarded += new EventHandler<EventParamsAd>(OnAdRewarded);
        }


        virtual public void OnAdLoaded(object _sender, EventParamsAd _paramsAd)
        {
        }

        virtual public void OnAdFailedToLoad(object _sender, EventParamsAd _paramsAd)
        {
        }

        virtual public void OnAdShowing(object _sender, EventParamsAd _paramsAd)
        {
        }

        virtual public void OnAdShowError(object _sender, EventParamsAd _paramsAd)
        {
        }

        virtual public void OnAdClosed(object _sender, EventParamsAd _paramsAd)
        {
        }

        virtual public void OnAdLeavingApp(object _sender, EventParamsAd _paramsAd)
        {
        }

        virtual public void OnAdStarted(object _sender, EventParamsAd _paramsAd)
        {
        }

        virtual public void OnAdRewarded(object _sender, EventParamsAd _paramsAd)
        {
        }

        virtual public void OnAdBannerHeight(int _height)
        {
        }
    }
}
