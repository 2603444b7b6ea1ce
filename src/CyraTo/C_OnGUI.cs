/*
 * Draws a debug grid of IMGUI buttons, each calling one YManager function: store links, a toast,
 * banner show, hide and styling, interstitial and rewarded ads, and popups. Start sizes the grid
 * and creates the plugin base first, and the rewarded ad reports back by calling methodCallback by
 * name.
 */
using UnityEngine;

namespace CyraTo
{
    public class C_OnGUI : MonoBehaviour
    {

        private int m_width;
        private int m_height;
        private int m_widthSpace;
        private int m_heightSpace;
        private bool m_isBannerBackground;

        // Use this for initialization
        void Start ()
        {
            // Each cell is a sixth of the screen, measured once, so later resolution changes do
            // not resize the buttons; on 1920 by 1080 a cell is 320 by 180.
            m_width = Screen.width / 6;
            m_height = Screen.height / 6;

            //!important in the beginning to include plugins
            //Create the plugins base component
            YManager.Create();
        }

        /// <summary>
        /// Runs for every GUI event; GUI.Button returns true only on the event that completes a
        /// click. Column 0 holds store and toast buttons, column 1 banner controls, columns 2 and 3
        /// the ad shows, column 5 the popups.
        /// </summary>
        void OnGUI()
        {
            if (GUI.Button(new Rect(0, m_height * 1, m_width, m_height), "Rate"))
            {
                YManager.RateApp();
            }

            if (GUI.Button(new Rect(0, m_height * 2, m_width, m_height), "Site"))
            {
                YManager.OpenSite();
            }

            if (GUI.Button(new Rect(0, m_height * 3, m_width, m_height), "MoreGames"))
            {
                YManager.MoreGames();
            }

            if (GUI.Button(new Rect(0, m_height * 4, m_width, m_height), "Toast"))
            {
                YManager.ToastShow(1, "Toast test");
            }

            if (GUI.Button(new Rect(m_width, m_height * 1, m_width, m_height), "b_Show"))
            {            
                YManager.BannerShow();
            }

            if (GUI.Button(new Rect(m_width, m_height * 2, m_width, m_height), "b_Hide"))
            {
                YManager.BannerHide();
            }

            if (GUI.Button(new Rect(m_width, m_height * 3, m_width, m_height), "setBg"))
            {            
                // Flipped before the call, so the first press sends true.
                m_isBannerBackground = !m_isBannerBackground;
                YManager.BannerSetBackground(m_isBannerBackground);
            }

            if (GUI.Button(new Rect(m_width, m_height * 4, m_width, m_height), "SetBgColor"))
            {
                // Random.Range with ints excludes the upper bound, giving 0 to 4, one value per
                // colour.
                int r = Random.Range(0, 5);
                YManager.BannerSetBackgroundColor(r == 0 ? Color.red : r==1 ? Color.green : r==2 ? Color.blue : r == 3 ? Color.gray : Color.yellow);
            }

            if (GUI.Button(new Rect(m_width, m_height * 5, m_width, m_height), "Gravity"))
            {
                // A value from 0 to 6 is cast straight to BannerGravity.
                YManager.BannerSetGravity((YManager.BannerGravity)Random.Range(0, 7));
            }

            if (GUI.Button(new Rect(m_width * 2, m_height * 1, m_width, m_height), "i_Show"))
            {
                YManager.InterstitialShow();
            }

            if (GUI.Button(new Rect(m_width * 3, m_height * 1, m_width, m_height), "r_Show"))
            {
                // Passes this object and the method name so that methodCallback receives the
                // result along with the key and value.
                YManager.RewardShow(gameObject, "methodCallback", "rewardKeyTest", "rewardValueTest");
            }

            if (GUI.Button(new Rect(m_width * 5, m_height * 0, m_width, m_height), "popups_1"))
            {
                YManager.PopupsShow("Test popup", "title", "mess", "ok");
            }

            if (GUI.Button(new Rect(m_width * 5, m_height * 1, m_width, m_height), "popups_2"))
            {
                YManager.PopupsShow("Test popup", "title", "mess", "ok", "cancel");
            }

            if (GUI.Button(new Rect(m_width * 5, m_height * 2, m_width, m_height), "popups_3"))
            {
                YManager.PopupsShow("Test popup", "title", "mess", "ok", "cancel", "laiter");
            }

            if (GUI.Button(new Rect(m_width * 5, m_height * 3, m_width, m_height), "popups _tryA"))
            {
                YManager.AppTryExit();
            }

        }

        //[callbacks AD_UNIT_REWARDED]
        public void methodCallback(object[] _data)
        {
            // _data[0] must be text bool.Parse accepts, True or False in any letter case, or it
            // throws FormatException; _data[1] and _data[2] are logged as the key and value.
            if (bool.Parse(_data[0].ToString()))
            {
                Debug.Log("REWARDED FINISH -> key=" + _data[1] + " value=" + _data[2]);
            }
            else
            {
                Debug.Log("NOT SHOW REWARDED -> key=" + _data[1] + " value=" + _data[2]);
            }
        }
        
    }
}
