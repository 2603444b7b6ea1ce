/*
 * Holds ad unit IDs and store settings entered in the Unity inspector and hands them out through
 * IAdUnitData. Banner and interstitial IDs come in three tiers per network, and the getters pack
 * them into arrays in low, medium, high order, so index 0 is the low tier. Subclasses must supply
 * the site, rate and more-games URLs and can override or set the store identifier.
 */
using UnityEngine;

namespace CyraTo.Common
{
    using CyraTo.Core;
    using CyraTo.Data;

    abstract public class AdUnitData :  MonoBehaviour, IAdUnitData
    {
        /// <summary>
        /// Header attributes only group the fields visually in the inspector; they carry no data.
        /// </summary>
        [Header("---------------------AdUnitPrice")]
        [SerializeField]
        private string                                        m_admobBannerLow;
        [SerializeField]
        private string                                        m_admobBannerMedium;
        [SerializeField]
        private string                                        m_admobBannerHigh;

        [Header("---------------------")]
        [SerializeField]
        private string                                        m_admobInterstitialLow;
        [SerializeField]
        private string                                        m_admobInterstitialMedium;
        [SerializeField]
        private string                                        m_admobInterstitialHigh;

        [Header("---------------------")]


        [SerializeField]
        private string                                        m_admobReward;

        [Header("---------------------")]

        [SerializeField]
        private string                                        m_facebookBannerLow;
        [SerializeField]
        private string                                        m_facebookBannerMedium;
        [SerializeField]
        private string                                        m_facebookBannerHigh;

        [Header("---------------------")]

        [SerializeField]
        private string                                        m_facebookInterstitialLow;
        [SerializeField]
        private string                                        m_facebookInterstitialMedium;
        [SerializeField]
        private string                                        m_facebookInterstitialHigh;

        [Header("---------------------")]

        [SerializeField]
        private string                                        m_unityIdAdsStore;

        [Header("---------------------")]

        [SerializeField]
        private string                                        m_chartboostIdApp;
        [SerializeField]
        private string                                        m_chartboostSignature;

        [Header("---------------------")]

        [SerializeField]
        private string                                        m_storeIdentifier;

        abstract public string                               GetUrlSite();
        abstract public string                               GetUrlRate();
        abstract public string                               GetUrlMoreGames();

        /// <summary>
        /// A new array is built on every call, so changing the result leaves the serialized fields
        /// untouched.
        /// </summary>
        public string[]                                      GetAdmobBanner()
        {
            return new string[3] {
                this.m_admobBannerLow,
                this.m_admobBannerMedium,
                this.m_admobBannerHigh
            };
        }
        public string[]                                      GetAdmobInterstitial()
        {
            return new string[3]
            {
                this.m_admobInterstitialLow,
                this.m_admobInterstitialMedium,
                this.m_admobInterstitialHigh
            };
        }

        /// <summary>
        /// Rewarded ads have a single ID, so this array has length 1 where the tiered getters
        /// return 3.
        /// </summary>
        public string[]                                      GetAdmobReward()
        {
            return new string[1] { m_admobReward };
        }
        /// <summary>
        /// No inspector field backs native ads; the one element is string.Empty.
        /// </summary>
        public string[]                                      GetAdmobNative()
        {
            return new string[1] { string.Empty };
        }
       
        
        /// <summary>
        /// Same low, medium, high order as the AdMob getters.
        /// </summary>
        public string[]                                     GetFacebookBanner()
        {
            return new string[3] 
            { 
                this.m_facebookBannerLow, 
                this.m_facebookBannerMedium, 
                this.m_facebookBannerHigh 
            };
        }

        public string[]                                     GetFacebookInterstitial()
        {
            return new string[3] 
            { 
                this.m_facebookInterstitialLow, 
                this.m_facebookInterstitialMedium, 
                this.m_facebookInterstitialHigh 
            };
        }


        public string                                        GetUnityAdsStore()
        {
            return m_unityIdAdsStore;
        }

        public string GetChartboostIdApp()
        {
            return m_chartboostIdApp;
        }

        public string GetChartboostSignature()
        {
            return m_chartboostSignature;
        }

        /// <summary>
        /// Virtual so a subclass can compute the identifier instead of returning the stored field.
        /// </summary>
        virtual public string GetStoreIdentifier()
        {
            return this.m_storeIdentifier;
        }

        /// <summary>
        /// Protected, so only subclasses can overwrite the identifier that GetStoreIdentifier
        /// returns by default.
        /// </summary>
        protected void SetStoreIdentifier(string _storeIdentifier)
        {
            this.m_storeIdentifier = _storeIdentifier;
        }

    }
}
