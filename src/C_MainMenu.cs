/*
 * Runs the main menu and routes every button press to the screens that button changes. Each frame,
 * a left mouse press is raycast from the main camera up to 10 units, and a collider tagged "but"
 * has its C_Button clicked. f_Init stores this instance in the static mc_this and shows the menu.
 * Screen changes start C_Fader with the name of one of the On… methods here, and those methods
 * switch the select, game level and result objects on or off. The pause state lives in
 * C_GameLevel's static flag, which both the pause and leave paths change.
 */
using UnityEngine;

public class C_MainMenu : MonoBehaviour
{
    [SerializeField]
    private C_Select mc_Select;
    [SerializeField]
    private C_GameLevel mc_GameLevel;
    public static C_MainMenu mc_this;
    [SerializeField]
    public C_SelectLevels mc_SelectLevels;
    [SerializeField]
    public C_GameResultMenu mc_GameResultMenu;
    [SerializeField]
    private GameObject mh_button_SoundOn;
    [SerializeField]
    private GameObject mh_button_SoundOff;
    [SerializeField]
    private GameObject mh_objMenu;


    public void f_Init()
    {
        mc_this = this;
        mh_button_SoundOff.SetActive(false);
        mh_button_SoundOn.SetActive(true);

        f_Show();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The hit goes into the shared static C_Core.m_hit rather than a local, so other code
            // reading it sees the latest click.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out C_Core.m_hit, 10f))
            {
                if (C_Core.m_hit.collider.CompareTag("but"))
                {
                    C_Core.m_hit.collider.GetComponent<C_Button>().f_Click();
                }
            }
        }
    }

    public void f_Show()
    {       
        C_Audio.f_PlayMusicM();
        mh_objMenu.SetActive(true);
    }

    #region Clicks          

    public void onMainMenuButtonClick(C_Enums.Button _button)
    {
        if(_button == C_Enums.Button.GoSelectType)
        {
            // Going to the mode selection is deferred to OnGoSelectType through the fade, not done
            // at once.
            C_Fader.f_Start(gameObject, "OnGoSelectType", false);
        }
        else if(_button == C_Enums.Button.GoSelectType || _button == C_Enums.Button.GoMenu)
        {
            // Only GoMenu reaches this call, because the branch above already takes GoSelectType.
            mc_Select.onButtonClick(_button);
        }
        else if(_button == C_Enums.Button.GoSelectLevel)
        {
            C_Fader.f_Start(gameObject, "OnGoSelectLevel", false);
        }
        else if(_button == C_Enums.Button.Pause || _button == C_Enums.Button.Replay || _button == C_Enums.Button.Play)
        {
            if (_button == C_Enums.Button.Pause)
            {
                // A second Pause while already paused is ignored, so sounds are paused once per
                // pause.
                if(!C_GameLevel.f_GetGamePaused())
                {
                    C_Audio.f_PauseFX();
                    C_Audio.f_PauseLoop();
                    C_GameLevel.f_SetGamePaused(true);
                }               
            }     
            else if(_button == C_Enums.Button.Replay || _button == C_Enums.Button.Play)
            {
                // Replay and Play both clear the pause flag before the game level handles the
                // button.
                C_GameLevel.f_SetGamePaused(false);
                if (_button == C_Enums.Button.Replay)
                {
                    C_Fader.f_Start(gameObject, "OnReplay", false);
                    YManager.InterstitialShow();
                }              
            }

            // Pause, Replay and Play all reach the game level's own handler after the menu-side
            // work above.
            mc_GameLevel.onButtonClick(_button);
        }
        else if(_button == C_Enums.Button.SoundOn)
        {
            // SoundOn is the button shown while sound is on, so pressing it mutes all audio and
            // swaps in the SoundOff button. SoundOff does the reverse.
            AudioListener.volume = 0;
            mh_button_SoundOff.SetActive(true);
            mh_button_SoundOn.SetActive(false);
        }
        else if (_button == C_Enums.Button.SoundOff)
        {
            AudioListener.volume = 1;
            mh_button_SoundOff.SetActive(false);
            mh_button_SoundOn.SetActive(true);
        }      
        else if(_button == C_Enums.Button.NextLevel)
        {
            YManager.InterstitialShow();
            C_Fader.f_Start(gameObject, "OnNextLevel", false);
        }        
        else if(_button == C_Enums.Button.Right)
        {
            // Right and Left move the level page one step forward or back, keeping the current
            // mode.
            mc_SelectLevels.f_Set(mc_SelectLevels.f_GetGameMode(), (mc_SelectLevels.f_GetPageIndex() + 1));
        }
        else if (_button == C_Enums.Button.Left)
        {
            mc_SelectLevels.f_Set(mc_SelectLevels.f_GetGameMode(), (mc_SelectLevels.f_GetPageIndex() - 1));
        }
        else if(_button == C_Enums.Button.ReturnToSelectType)
        {
            // Takes the same faded path as GoSelectType.
            C_Fader.f_Start(gameObject, "OnGoSelectType", false);
        }
        else if(_button == C_Enums.Button.GoRate)
        {
            YManager.RateApp();
        }
        else if(_button == C_Enums.Button.GoDradetec)
        {
            YManager.OpenSite();
        }
        else if(_button == C_Enums.Button.Quit)
        {
            YManager.AppTryExit();
        }
    }

    public void OnGoSelectType(object _params)
    {
        // The interstitial shows only when the main menu object is hidden, that is, when arriving
        // from a game or result screen rather than from the menu.
        if (!mh_objMenu.activeSelf)
        {
            YManager.InterstitialShow();
        }             
        mc_Select.f_ShowGameMode();
        mc_GameLevel.gameObject.SetActive(false);
        mc_GameResultMenu.gameObject.SetActive(false);
        mc_GameLevel.f_SetDarkBg(false);
        mh_objMenu.SetActive(false);     
    }

    public void OnGoSelectLevel(object _params)
    {
        // Reopens the level list for the mode of the game that was just playing, then closes the
        // game and result screens.
        mc_Select.f_ShowGameMode();
        mc_Select.f_ShowLevels(mc_GameLevel.f_GetGameMode());
        mc_GameLevel.gameObject.SetActive(false);
        mc_GameResultMenu.gameObject.SetActive(false);
        // Leaving from the pause screen ends the pause, so the next level's pause stops its sounds.
        C_GameLevel.f_SetGamePaused(false);
    }

    public void OnReplay(object _params)
    {
        // Only hides the result screen and dark background, because the game level has already
        // received Replay from onMainMenuButtonClick.
        mc_GameResultMenu.gameObject.SetActive(false);
        mc_GameLevel.f_SetDarkBg(false);      
    }

    public void OnNextLevel()
    {
        mc_GameResultMenu.gameObject.SetActive(false);
        mc_GameLevel.f_SetDarkBg(false);
        // The next level is the current level number plus one, in the same mode.
        mc_GameLevel.f_SetGameLevel(mc_GameLevel.f_GetGameMode(), mc_GameLevel.f_GetLevelNumber() + 1);
    }
    #endregion 
}
