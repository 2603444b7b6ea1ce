/*
 * Fades a sprite in, calls a named method on a caller once it is fully opaque, then fades it back
 * out and deactivates itself. All state but the renderer is static, so a single fader object
 * serves every caller, and f_Init must run before f_Start so the static object reference is set.
 */
using UnityEngine;

public class C_Fader : MonoBehaviour
{
    private static GameObject m_objThis = null;

    public SpriteRenderer m_spRen;

    private static GameObject m_objParent;
    private static string m_methodCallback;
    public static object m_param;

    private static bool m_isOn;
    private static float m_step;



    public void f_Init()
    {
        m_objThis       = this.gameObject;        
    }

    void Update ()
    {
        if(m_isOn == true)
        {
            // At 1.44 per second the fade in lasts about 0.69 s, and the fade out below uses the
            // same rate.
            m_step += Time.deltaTime * 1.44f;
            m_spRen.color = new Color(m_spRen.color.r, m_spRen.color.g, m_spRen.color.b, m_step);

            if(m_step > 1f)
            {
                m_objParent.SendMessage(m_methodCallback, m_param);
                m_isOn = false;
            }
        }
        else
        {
            m_step -= Time.deltaTime * 1.44f;
            m_spRen.color = new Color(m_spRen.color.r, m_spRen.color.g, m_spRen.color.b, m_step);

            if(m_step <= 0f)
            {
                // Once inactive, Update stops running until f_Start reactivates the object.
                this.gameObject.SetActive(false);
            }
        }
    }

    public static void f_Start(GameObject _objParent, string _methodCallback, object _param)
    {
        m_param = _param;

        m_objParent = _objParent;
        m_methodCallback = _methodCallback;

        m_objThis.SetActive(true);

        m_step = 0f;
        m_isOn = true;
    }
}
