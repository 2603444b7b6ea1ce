/*
 * Drives the selection screen between its game-mode panel and its level panel. A left click is
 * raycast each frame. A game-mode hit goes through the fader back to OnGameMode, which stores the
 * mode and calls f_ShowLevels. A level hit hands the stored mode to C_Level. The menu and back
 * buttons also go through the fader, to OnGoMenu or OnGoSelectType.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class C_Select : MonoBehaviour
{
    [SerializeField] private GameObject mh_objSelectType;
    [SerializeField] private GameObject mh_objSelectLevels;
    [SerializeField] private GameObject mh_bg_selectType_0;
    [SerializeField] private GameObject mh_bg_selectType_1;
    [SerializeField] private GameObject mh_bg_selectType_2;
    [SerializeField] private GameObject mh_bg_selectType_3;
    [SerializeField] private GameObject mh_buttonGoMenu;
    [SerializeField] private GameObject mh_buttonSelectType;

    [SerializeField] private C_SelectLevels mc_selectLevels;
    [SerializeField] private C_MainMenu mc_mainMenu;
    [SerializeField] private C_GameLevel mc_gameLevel;

    [SerializeField] private GameObject mh_objArrows;

    /// <summary>
    /// Static, so every instance shares one value; it is set in OnGameMode and read when a level is
    /// clicked.
    /// </summary>
    public static C_Enums.GameMode me_gameMode;

    /// <summary>
    /// Swaps the mode panel for the level panel, turns on the one background matching the mode and
    /// refills the level grid at the page index C_SelectLevels already holds.
    /// </summary>
    public void f_ShowLevels(C_Enums.GameMode _gameMode)
    {
        mh_objSelectType.SetActive(false);
        mh_objSelectLevels.SetActive(true);
        mh_buttonGoMenu.SetActive(false);
        mh_buttonSelectType.SetActive(true);

        switch (_gameMode)
        {
            case C_Enums.GameMode.Cake:
                mh_bg_selectType_0.SetActive(true);
                mh_bg_selectType_1.SetActive(false);
                mh_bg_selectType_2.SetActive(false);
                mh_bg_selectType_3.SetActive(false);
                break;

            case C_Enums.GameMode.Cocktail:
                mh_bg_selectType_0.SetActive(false);
                mh_bg_selectType_1.SetActive(true);
                mh_bg_selectType_2.SetActive(false);
                mh_bg_selectType_3.SetActive(false);
                break;

            case C_Enums.GameMode.IceCream:
                mh_bg_selectType_0.SetActive(false);
                mh_bg_selectType_1.SetActive(false);
                mh_bg_selectType_2.SetActive(true);
                mh_bg_selectType_3.SetActive(false);
                break;

            case C_Enums.GameMode.Dradetec:
                mh_bg_selectType_0.SetActive(false);
                mh_bg_selectType_1.SetActive(false);
                mh_bg_selectType_2.SetActive(false);
                mh_bg_selectType_3.SetActive(true);
                break;
        }

        mc_selectLevels.f_Set(_gameMode, mc_selectLevels.f_GetPageIndex());
        mh_objArrows.SetActive(true);

    }

    /// <summary>
    /// Resets the page to 0, so the next mode opened starts on its first page of levels.
    /// </summary>
    public void f_ShowGameMode()
    {
        C_Audio.f_PlayMusicM();

        gameObject.SetActive(true);
        mh_buttonGoMenu.SetActive(true);
        mh_buttonSelectType.SetActive(false);
        mh_objSelectType.SetActive(true);
        mh_objSelectLevels.SetActive(false);
        mh_objArrows.SetActive(false);

        mc_selectLevels.f_SetPageIndex(0);
    }

	public void onGameModeClick(C_Enums.GameMode _gameMode)
    {
        // The handler is named by string; keep it equal to the OnGameMode method below.
        C_Fader.f_Start(gameObject, "OnGameMode", _gameMode);
    }

    public void onButtonClick(C_Enums.Button _button)
    {
        if (_button == C_Enums.Button.GoMenu)
        {
            C_Fader.f_Start(gameObject, "OnGoMenu", false);
        }

        else if (_button == C_Enums.Button.GoSelectType)
        {
            C_Fader.f_Start(gameObject, "OnGoSelectType", false);
        }
    }


    private void Update()
    {
        // The hit is stored in the static C_Core.m_hit, and only colliders within 10 units along
        // the cursor ray count. The else belongs to the tag check, so a hit tagged "level" is
        // handled only when it is not tagged "gameMode".
        if (Input.GetMouseButtonDown(0))
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out C_Core.m_hit, 10))
                if (C_Core.m_hit.collider.CompareTag("gameMode"))
                    C_Core.m_hit.collider.GetComponent<C_GameMode>().f_Click(gameObject, "onGameModeClick");
                else if (C_Core.m_hit.collider.CompareTag("level"))
                    C_Core.m_hit.collider.GetComponent<C_Level>().f_Click(me_gameMode);
    }

    public void OnGoMenu(object _params)
    {
        mh_objSelectType.SetActive(false);
        mc_mainMenu.f_Show();
        gameObject.SetActive(false);
    }

    public void OnGoSelectType()
    {
        f_ShowGameMode();
    }

    public void OnGameMode(object parms)
    {
        me_gameMode = (C_Enums.GameMode)parms;
        f_ShowLevels((C_Enums.GameMode)parms);
    }
}
