/*
 * Launches a sprite with a random impulse and spin, fades it out once it starts falling and
 * destroys it three seconds after Start whether or not the fade has finished.
 */
using UnityEngine;
using System.Collections;

public class C_Firework : MonoBehaviour
{
    #region Variables

    [SerializeField] Rigidbody2D mh_rBody;
    [SerializeField] SpriteRenderer mh_spriteRend;
    [SerializeField] float m_rangeX;
    [SerializeField] float m_rangeY;
    [SerializeField] Sprite[] mm_firework;

    #endregion

    
    void Start()
    {
        float l_power = 4.0f;

        mh_spriteRend.sprite = mm_firework[Random.Range(0, mm_firework.Length)];

        // The impulse x lies within ±4·m_rangeX and y between 2·m_rangeY and 4·m_rangeY, so a
        // positive m_rangeY always sends it upward; the two-argument Vector3 has z 0.
        mh_rBody.AddForce(new Vector3(Random.Range(-m_rangeX, m_rangeX) * l_power, Random.Range(m_rangeY * 0.5f, m_rangeY) * l_power), ForceMode2D.Impulse);
        mh_rBody.AddTorque(Random.Range(-50f, 50f) * l_power);

        StartCoroutine("fadeFirework");

        Destroy(gameObject, 3.0f);
    }

    bool f_GetDirection()
    {
        if(mh_rBody.velocity.y >= 0)
            return true;
        else
            return false;
    }

    IEnumerator fadeFirework()
    {
        float _step = 0.0f;
        Color alphaZero = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        Color alphaOne = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        yield return new WaitWhile(f_GetDirection); // ждём, пока ракета (BulletUp) не начнёт падать

        mh_spriteRend.transform.localPosition = new Vector3(mh_spriteRend.transform.localPosition.x, mh_spriteRend.transform.localPosition.y, -5.0f);

        // The step grows by 2 per second, so fading from opaque to clear takes about 0.5 s.
        while(_step < 1)
        {            
            mh_spriteRend.color = Color.Lerp(alphaOne, alphaZero, _step);            
            _step += Time.deltaTime * 2.0f;
            yield return null;
        }

        mh_spriteRend.color = alphaZero;
    }   
}
