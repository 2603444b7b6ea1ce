/*
 * Once f_StartCount is called, a coroutine adds each frame's delta to m_currentTime until it
 * reaches the inspector-set m_maxTime, then starts a coroutine by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Help : MonoBehaviour
{
    [SerializeField]
    private GameObject mh_objClient;
    [SerializeField]
    private GameObject mh_objCake;
    [SerializeField]
    private GameObject mh_objCocktail;
    [SerializeField]
    private GameObject mh_objIceCream;
    [SerializeField]
    private GameObject[] mmh_plates;
    [SerializeField]
    private GameObject mh_objHand;

    private float m_currentTime;
    [SerializeField]
    private float m_maxTime;

    public void f_StartCount()
    {
        StartCoroutine("helpTimer");
    }

    IEnumerator helpTimer()
    {
        // The timer runs in frames, so with m_maxTime at 3 seconds and 60 frames per second the
        // loop yields about 180 times before handing off.
        while (m_currentTime < m_maxTime)
        {
            m_currentTime += Time.deltaTime;
            yield return null;
        }

        StartCoroutine("showHelp");
    }


}
