/*
 * Counts level time up frame by frame with a self-restarting coroutine and draws the time left,
 * the maximum minus the elapsed time, as four digit sprites in mm:ss form. When the time left
 * reaches zero it fails the client through C_GameLevel and stops. f_GetMaxTime gives the limit for
 * a mode and level, which f_SetMaxTime then stores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Timer : MonoBehaviour
{
    [SerializeField] private Sprite[] mm_numbers;
    [SerializeField] private SpriteRenderer[] mh_timer;
    [SerializeField] private C_GameLevel mc_GameLevel;

    private float m_maxTime;
    private float m_currentTime;

    public void f_StartTimer()
    {
        StartCoroutine("countTime");
    }

    public void f_StopTimer()
    {
        StopAllCoroutines();
    }

    public void f_ResetTimer()
    {
        // Stops the count and zeroes the elapsed time but keeps m_maxTime; all four digits show
        // the first sprite in mm_numbers.
        f_StopTimer();

        f_ResetCurrentTime();

        mh_timer[0].sprite = mm_numbers[0];
        mh_timer[1].sprite = mm_numbers[0];
        mh_timer[2].sprite = mm_numbers[0];
        mh_timer[3].sprite = mm_numbers[0];
    }

    /// <summary>
    /// Draws the digits, waits one frame, adds that frame's time and starts a new copy of itself,
    /// so time is added once per frame until the coroutines stop. Each f_StartTimer call starts its
    /// own chain of copies.
    /// </summary>
    IEnumerator countTime()
    {
        f_SetSpritesTimer();

        yield return null;

        m_currentTime += Time.deltaTime;

        StartCoroutine("countTime");
    }

    public void f_ResetCurrentTime()
    {
        m_currentTime = 0f;
    }

    public float f_GetCurrentTime()
    {
        return m_currentTime;
    }

    public void f_SetMaxTime(float _time)
    {
        m_maxTime = _time;
    }

    /// <summary>
    /// Cake and cocktail use the base seconds, and other modes get 1.5 times as long; for example,
    /// ice cream at level 0 gets 150 * 1.5 = 225. Levels outside 0 to 15 return 0.
    /// </summary>
    public float f_GetMaxTime(C_Enums.GameMode _gameMode, int _levelNumber)
    {
        float factor = 1.00f;

        if (_gameMode == C_Enums.GameMode.Cake || _gameMode == C_Enums.GameMode.Cocktail)
        {
            factor = 1.00f;
        }

        else
        {
            factor = 1.50f;
        }

        switch (_levelNumber)
        {
            case 0:
                return 150 * factor;
            case 1:
                return 140 * factor;
            case 2:
                return 190 * factor;
            case 3:
                return 180 * factor;
            case 4:
                return 170 * factor;
            case 5:
                return 160 * factor;
            case 6:
                return 150 * factor;
            case 7:
                return 200 * factor;
            case 8:
                return 190 * factor;
            case 9:
                return 180 * factor;
            case 10:
                return 170 * factor;
            case 11:
                return 160 * factor;
            case 12:
                return 210 * factor;
            case 13:
                return 200 * factor;
            case 14:
                return 190 * factor;
            case 15:
                return 240 * factor;
            default:
                return 0f;
        }
    }

    /// <summary>
    /// Rounds the time left up to whole seconds before splitting it into digits. For 224.3 seconds
    /// the rounded value is 225: 225 / 600 gives 0 tens of minutes, 225 / 60 gives 3 minutes, 45 /
    /// 10 gives 4 tens of seconds and 5 seconds remain, so the display reads 03:45.
    /// </summary>
    public void f_SetSpritesTimer()
    {
        int _minutes_10 = 0;
        int _minutes_1 = 0;
        int _seconds_10 = 0;
        int _seconds_1 = 0;

        float _timeLeft = m_maxTime - m_currentTime;

        if (_timeLeft >= 600)
        {
            _minutes_10 = Mathf.CeilToInt(_timeLeft) / 600;
        }

        else
        {
            _minutes_10 = 0;
        }

        if (Mathf.CeilToInt(_timeLeft) % 600 >= 60)
        {
            _minutes_1 = Mathf.CeilToInt(_timeLeft) % 600 / 60;
        }

        else
        {
            _minutes_1 = 0;
        }

        if (Mathf.CeilToInt(_timeLeft) % 600 % 60 >= 10)
        {
            _seconds_10 = Mathf.CeilToInt(_timeLeft) % 600 % 60 / 10;
        }

        else
        {
            _seconds_10 = 0;
        }

        if (Mathf.CeilToInt(_timeLeft) % 600 % 60 % 10 >= 1)
        {
            _seconds_1 = Mathf.CeilToInt(_timeLeft) % 600 % 60 % 10;
        }

        else
        {
            _seconds_1 = 0;
        }

        mh_timer[0].sprite = mm_numbers[_minutes_10];
        mh_timer[1].sprite = mm_numbers[_minutes_1];
        mh_timer[2].sprite = mm_numbers[_seconds_10];
        mh_timer[3].sprite = mm_numbers[_seconds_1];

        // Checked after the digits are drawn, so the final frame still shows the rounded time left
        // before the client is failed.
        if (_timeLeft <= 0)
        {
            mc_GameLevel.f_FailClient();
            StopAllCoroutines();
        }
    }
}
