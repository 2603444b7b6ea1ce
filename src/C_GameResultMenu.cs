/*
 * Shows the end-of-level panel: it darkens the level, pops the panel in with a scale animation,
 * and picks a sprite and button layout from the mode, level number and outcome. f_SetBackground is
 * the entry point, and it calls f_ScaleAnimation and f_SetButtons.
 */
using UnityEngine;

public class C_GameResultMenu : MonoBehaviour
{
    #region Variables

    [SerializeField] GameObject mh_butReplay;
    [SerializeField] GameObject mh_butNextLevel;
    [SerializeField] GameObject mh_butGoSelectLevel;
    [SerializeField] C_GameLevel mc_GameLevel;
    [SerializeField] Sprite[] mm_winBg = new Sprite[0];
    [SerializeField] Sprite[] mm_winBgLast = new Sprite[0];
    [SerializeField] Sprite[] mm_loseBg = new Sprite[0];

    #endregion

    public void f_SetBackground(C_Enums.GameMode _gameMode, int _levelNumber, bool _isWin)
    {
        mc_GameLevel.f_SetDarkBg(true);
        
        // The object is activated before the coroutine starts, because Unity does not start
        // coroutines on an inactive GameObject.
        this.gameObject.SetActive(true);
        f_ScaleAnimation();
        
        if(_isWin)
        {
            C_Audio.f_PlayUI(3);

            if(_levelNumber < 15)
            {
                // The sprite arrays are indexed by the mode's integer value, so each needs an
                // entry for every mode passed in; level 15 and above use the separate last-level
                // set.
                this.gameObject.GetComponent<SpriteRenderer>().sprite = mm_winBg[(int)_gameMode];
            }
            else
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = mm_winBgLast[(int)_gameMode];              
            }

            f_SetButtons(_levelNumber, _isWin);
        }
        else
        {
            C_Audio.f_PlayUI(2);

            this.gameObject.GetComponent<SpriteRenderer>().sprite = mm_loseBg[(int)_gameMode];
            f_SetButtons(_levelNumber, _isWin);
        }
    }

    public void f_SetButtons(int _levelNumber, bool _isWin)
    {
        mh_butGoSelectLevel.SetActive(true);

        if(_isWin)
        {
            mh_butReplay.SetActive(false);

            // Below level 15 a win offers the next level beside level select; the replay button
            // stays hidden even though it is moved.
            if(_levelNumber < 15)
            {
                mh_butNextLevel.SetActive(true);

                mh_butGoSelectLevel.transform.localPosition = new Vector3(-0.225f, -0.175f, -0.1f);
                mh_butReplay.transform.localPosition = new Vector3(0.225f, -0.175f, 0);
            }
            else
            {               
                mh_butNextLevel.SetActive(false);

                // On the final level only the level-select button remains, centred.
                mh_butGoSelectLevel.transform.localPosition = new Vector3(0, -0.135f, 0);
            }
        }
        else
        {
            mh_butReplay.SetActive(true);
            mh_butNextLevel.SetActive(false);

            mh_butGoSelectLevel.transform.localPosition = new Vector3(-0.225f, -0.265f, 0);
            mh_butReplay.transform.localPosition = new Vector3(0.225f, -0.265f, 0);
        }
    }

    public void f_ScaleAnimation()
    {
        StartCoroutine("scaleAnimation");
    }

    /// <summary>
    /// Grows from 0 to full scale over 0.5 s; the last lerp step can stop short of 1, so the scale
    /// is set exactly after the loop.
    /// </summary>
    System.Collections.IEnumerator scaleAnimation()
    {
        float currentTime = 0f;
        float maxTime = 0.5f;

        Vector3 scaleMin = new Vector3(0f, 0f, 1f);
        Vector3 scaleMax = new Vector3(1f, 1f, 1f);

        while(currentTime < maxTime)
        {
            // At 0.25 s the ratio is 0.5, giving half scale on x and y while z stays 1.
            this.gameObject.transform.localScale = Vector3.Lerp(scaleMin, scaleMax, currentTime/maxTime);
            currentTime += Time.deltaTime;
            yield return null;
        }
        this.gameObject.transform.localScale = scaleMax;
    }
}
