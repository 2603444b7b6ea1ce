/*
 * Drives a tutorial finger sprite. f_StartCount shows the finger and starts countTime, which waits
 * m_pauseTime, calls f_ShowHelp, waits again and restarts itself until stopped. f_ShowHelp picks a
 * gesture from the order type and step: onPoint fades in, pulses and fades out at one position,
 * while fromAToB slides the finger between two positions taken from the client, cocktail, level
 * and tray components. Every animation writes the same SpriteRenderer's color, scale or position.
 * The static m_isRunning flag goes true when a gesture is chosen and false when a fade-out ends,
 * and f_StopCount reads it to decide whether to fade before hiding the finger and stopping all
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Helper : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer mh_objFinger;
    [SerializeField]
    private C_Client mc_Client;
    [SerializeField]
    private C_Cocktail mc_Cocktail;
    [SerializeField]
    private C_GameLevel mc_GameLevel;
    [SerializeField]
    private C_TrayPlates mc_TrayPlates;
    [SerializeField]
    public float m_pauseTime;
    /// <summary>
    /// Static, so the flag is shared by every C_Helper instance rather than kept per object.
    /// </summary>
    public static bool m_isRunning;

    public void f_StartCount(int _orderType, int _step)
    {
        mh_objFinger.gameObject.SetActive(true);
        object[] parms = new object[2] { _orderType, _step }; //Numero de orden y el paso en el que se encuentra
        // The string form of StartCoroutine passes a single argument, which is why both values are
        // packed into one object array.
        StartCoroutine("countTime", parms);
    }

    public void f_StopCount()
    {

        // The flag's value is boxed at call time, so stopCount acts on the state as it was when
        // the stop was requested.
        object[] parms = new object[1] { m_isRunning }; 
        StartCoroutine("stopCount", parms);
    }

    public void f_StopOnPoint()
    {
        // Only the onPoint coroutine is stopped; any fade or scale animation it has already
        // started keeps running.
        StopCoroutine("onPoint");
    }

    IEnumerator stopCount(object[] parms)
    {
        // A running gesture is faded out first. The fade rate of 4 per second makes that about
        // 0.25 seconds, which matches the wait below.
        if ((bool)parms[0])
        {
            object[] fadeOut = new object[1] { false };
            StartCoroutine("fadeAnimation", fadeOut);
            yield return new WaitForSeconds(0.25f);
        }
        mh_objFinger.gameObject.SetActive(false);
        mh_objFinger.transform.localScale = Vector3.one;
        mh_objFinger.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        // Ends countTime's restart cycle along with every animation, so no later frame overwrites
        // the reset scale and color.
        StopAllCoroutines();
    }

    public void f_ShowHelp(int _orderType, int _step)
    {
        // This is set even when no case below matches, in which case no gesture starts.
        m_isRunning = true;
        object[] _onPoint = new object[1] { 0 };
        object[] _fromAToB = new object[1] { 0 };
        switch (_orderType)
        {
            case (int)C_Enums.OrderType.E_Cake:
                switch (_step)
                {
                    // Step -1 points at the client's bubble.
                    case -1:
                        _onPoint[0] = 0;
                        StartCoroutine("onPoint", _onPoint);
                        break;
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                        _fromAToB[0] = 0;
                        StartCoroutine("fromAToB", _fromAToB);
                        break;
                    // The step equal to the cake toppings count slides the finger from the order
                    // to the client.
                    case (int)C_Enums.ToppingsCounter.E_Cake:
                        _fromAToB[0] = 1;
                        StartCoroutine("fromAToB", _fromAToB);
                        break;
                }
                break;
            case (int)C_Enums.OrderType.E_Cocktail:
                switch (_step)
                {
                    case -1:
                        _onPoint[0] = 0;
                        StartCoroutine("onPoint", _onPoint);
                        break;
                    // For a cocktail, step 2 slides from the tray to the juicer, and step 3 points
                    // at the juicer button.
                    case 2:
                        _fromAToB[0] = 2;
                        StartCoroutine("fromAToB", _fromAToB);
                        break;
                    case 3:
                        _onPoint[0] = 1;
                        StartCoroutine("onPoint", _onPoint);
                        break;
                    case 0:
                    case 1:
                    case 4:
                    case 5:
                    case 6:
                        _fromAToB[0] = 0;
                        StartCoroutine("fromAToB", _fromAToB);
                        break;
                    case (int)C_Enums.ToppingsCounter.E_Cocktail:
                        _fromAToB[0] = 1;
                        StartCoroutine("fromAToB", _fromAToB);
                        break;
                }
                break;
            case (int)C_Enums.OrderType.E_IceCream:
                switch (_step)
                {
                    case -1:
                        _onPoint[0] = 0;
                        StartCoroutine("onPoint", _onPoint);
                        break;
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                        _fromAToB[0] = 0;
                        StartCoroutine("fromAToB", _fromAToB);
                        break;
                    case (int)C_Enums.ToppingsCounter.E_IceCream:
                        _fromAToB[0] = 1;
                        StartCoroutine("fromAToB", _fromAToB);
                        break;
                }
                break;
        }
        
    }
    IEnumerator countTime(object[] parms)
    {
        // The values are copied so the same pair can be passed to the next countTime instance.
        object[] prm = new object[2] { (int)parms[0], (int)parms[1] };
        float timeA = 0.0f;
        // For example, with m_pauseTime set to 2, help is shown after about 2 seconds, then
        // another 2-second wait follows before the restart, so gestures repeat roughly every 4
        // seconds.
        float timeB = timeA + m_pauseTime;
        while (timeA < timeB)
        {
            timeA += Time.deltaTime;
            yield return null;
        }
        f_ShowHelp((int)parms[0], (int)parms[1]);
        yield return new WaitForSeconds(m_pauseTime);
        // The loop is built by restarting the coroutine rather than with a while loop, and it ends
        // only when stopCount calls StopAllCoroutines.
        StartCoroutine("countTime", prm);

    }

    IEnumerator onPoint(object[] parms)
    {
        Vector3 _pointPosition = Vector3.zero;

        object[] fadeIn = new object[1] { true };
        object[] fadeOut = new object[1] { false };

        // Target 0 is the client bubble and 1 is the juicer button. Any other value leaves the
        // finger at the world origin.
        if ((int)parms[0] == 0)
        {
            _pointPosition = mc_Client.f_GetBubblePosition();
        }
        else if ((int)parms[0] == 1)
        {
            _pointPosition = mc_Cocktail.f_GetJuicerButtonPosition();
        }

        // The helper's own z is kept so the finger keeps its depth.
        mh_objFinger.transform.position = new Vector3(_pointPosition.x, _pointPosition.y, transform.position.z);

        StartCoroutine("fadeAnimation", fadeIn);
        yield return new WaitForSeconds(0.25f);
        StartCoroutine("scaleAnimation");
        // This 2-second wait matches scaleAnimation: two cycles of a 0.5-second grow and a
        // 0.5-second shrink each.
        yield return new WaitForSeconds(2.0f);

        StartCoroutine("fadeAnimation", fadeOut);
    }

    IEnumerator scaleAnimation()
    {
        Vector3 scaleStart = new Vector3(1.0f, 1.0f, 1.0f);
        // Only x and y grow, by 25%, and z stays 1.
        Vector3 scaleEnd = new Vector3(1.25f, 1.25f, 1.0f);
        for (int i = 0; i < 2; i++)
        {
            float _step = 0.0f;
            while (_step < 1.0f)
            {
                mh_objFinger.transform.localScale = Vector3.Lerp(scaleStart, scaleEnd, _step);
                // The step advances 2 per second, so each half-pulse lasts about 0.5 seconds.
                _step += Time.deltaTime * 2.0f;
                yield return null;
            }
            // The last lerp step stops below 1, so the scale is set to its exact end value.
            mh_objFinger.transform.localScale = scaleEnd;
            _step = 0.0f;
            while (_step < 1.0f)
            {
                mh_objFinger.transform.localScale = Vector3.Lerp(scaleEnd, scaleStart, _step);
                _step += Time.deltaTime * 2.0f;
                yield return null;
            }
            mh_objFinger.transform.localScale = scaleStart;
            yield return null;
        }
    }

    IEnumerator fadeAnimation(object[] parms)
    {
        float _step = 0.0f;
        Color alphaZero = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        Color alphaOne = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        // True fades in and false fades out. Each takes about 0.25 seconds at a rate of 4 per
        // second.
        if ((bool)parms[0])
        {
            while (_step < 1.0f)
            {
                mh_objFinger.color = Color.Lerp(alphaZero, alphaOne, _step);
                _step += Time.deltaTime * 4.0f;
                yield return null;
            }
            mh_objFinger.color = alphaOne;
        }
        else
        {
            while (_step < 1.0f)
            {
                mh_objFinger.color = Color.Lerp(alphaOne, alphaZero, _step);
                _step += Time.deltaTime * 4.0f;
                yield return null;
            }
            mh_objFinger.color = alphaZero;

            // Only a completed fade-out clears the flag, so an interrupted fade leaves it true.
            m_isRunning = false;
        }
    }

    IEnumerator fromAToB(object[] parms)
    {
        object[] fadeIn = new object[1] { true };
        object[] fadeOut = new object[1] { false };

        float _step = 0.0f;
        Vector3 pointA = Vector3.zero;
        Vector3 pointB = Vector3.zero;

        // Target 0 runs from the tray to the order, 1 from the order to the client, and 2 from the
        // tray to the juicer.
        if ((int)parms[0] == 0)
        {
            pointA = new Vector3(mc_TrayPlates.f_GetTrayPosition().x, mc_TrayPlates.f_GetTrayPosition().y, transform.position.z);
            pointB = new Vector3(mc_GameLevel.f_GetOrderPosition().x, mc_GameLevel.f_GetOrderPosition().y, transform.position.z);
        }
        else if((int)parms[0] == 1)
        {
            pointA = new Vector3(mc_GameLevel.f_GetOrderPosition().x, mc_GameLevel.f_GetOrderPosition().y, transform.position.z);
            pointB = new Vector3(mc_Client.f_GetClientPosition().x, mc_Client.f_GetClientPosition().y, transform.position.z);
        }
        else if((int)parms[0] == 2)
        {
            pointA = new Vector3(mc_TrayPlates.f_GetTrayPosition().x, mc_TrayPlates.f_GetTrayPosition().y, transform.position.z);
            pointB = new Vector3(mc_Cocktail.f_GetJuicerPosition().x, mc_Cocktail.f_GetJuicerPosition().y, transform.position.z);
        }

        mh_objFinger.transform.position = new Vector3(pointA.x, pointA.y, transform.position.z);

        StartCoroutine("fadeAnimation", fadeIn);
        yield return new WaitForSeconds(0.25f);

        while (_step < 1.0f)
        {
            mh_objFinger.transform.position = Vector3.Lerp(pointA, pointB, _step);
            // The step advances by elapsed time alone, so the slide takes about 1 second whatever
            // the distance.
            _step += Time.deltaTime;
            yield return null;
        }
        mh_objFinger.transform.position = pointB;


        _step = 0.0f;
        // The finger holds at B for 0.25 seconds before fading, which makes a whole gesture about
        // 1.75 seconds.
        yield return new WaitForSeconds(0.25f);
        StartCoroutine("fadeAnimation", fadeOut);
    }
}
