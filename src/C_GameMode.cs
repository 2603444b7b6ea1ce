/*
 * Menu tile for one game mode: on click it plays a UI sound, shrinks to 95% for 0.13 s, restores
 * its scale and sends its serialized mode to the stored callback method on the stored object.
 */
using UnityEngine;

public class C_GameMode : MonoBehaviour
{
    private GameObject m_objParent;
    private string m_methodCallback;

    [SerializeField] C_Enums.GameMode me_gameMode;

    public void f_Click(GameObject _objParent, string _methodCallback)
    {
        m_objParent = _objParent;
        m_methodCallback = _methodCallback;

        StartCoroutine("Click");
    }

    System.Collections.IEnumerator Click()
    {
        C_Audio.f_PlayUI(4);
        transform.localScale = new Vector3(0.95f, 0.95f, 1f);

        yield return new WaitForSeconds(0.13f);

        transform.localScale = new Vector3(1, 1, 1);

        m_objParent.SendMessage(m_methodCallback, me_gameMode);
    }
}
