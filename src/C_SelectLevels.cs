/*
 * Fills a page of level buttons for one game mode, giving each button a state from its level
 * number compared with the value C_db returns for that mode, and shows page arrows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class C_SelectLevels : MonoBehaviour
{
    [SerializeField] private C_Level[] mmc_levels = new C_Level[] { };

    private static int m_pageIndex = 0;

    public static C_Enums.GameMode me_gameMode;

    [SerializeField] private GameObject mh_arrowLeft;
    [SerializeField] private GameObject mh_arrowRight;

    /// <summary>
    /// Each page holds 8 levels, so slot _I shows level _pageIndex * 8 + _I. Slots above the C_db
    /// value get state 0, the equal slot gets 1 and lower slots get 2. With a value of 10 on page
    /// 1, levels 8 and 9 get 2, level 10 gets 1 and levels 11 to 15 get 0.
    /// </summary>
    public void f_Set(C_Enums.GameMode _gameMode, int _pageIndex)
    {
        me_gameMode = _gameMode;

        m_pageIndex = _pageIndex;

        int _levelMax = C_db.f_Get(_gameMode);

        for (int _I = 0; _I < mmc_levels.Length; _I++)
        {
            if (_levelMax < _pageIndex * 8 + _I)
            {
                mmc_levels[_I].f_Set(_gameMode, 0, _pageIndex * 8 + _I);
            }
            else if (_levelMax == _pageIndex * 8 + _I)
            {
                mmc_levels[_I].f_Set(_gameMode, 1, _pageIndex * 8 + _I);
            }
            else
            {
                mmc_levels[_I].f_Set(_gameMode, 2, _pageIndex * 8 + _I);
            }
        }

        // Only pages 0 and 1 change the arrows; any other page leaves them as they were.
        if (m_pageIndex == 0)
        {
            mh_arrowLeft.SetActive(false);
            mh_arrowRight.SetActive(true);
        }

        else if (m_pageIndex == 1)
        {
            mh_arrowRight.SetActive(false);
            mh_arrowLeft.SetActive(true);
        }
    }

    public int f_GetPageIndex()
    {
        return m_pageIndex;
    }

    public void f_SetPageIndex(int _pageIndex)
    {
        m_pageIndex = _pageIndex;
    }

    public C_Enums.GameMode f_GetGameMode()
    {
        return me_gameMode;
    }
}
