/*
 * Once, at Start, moves the object's x to the screen's left edge, its right edge or world x 0,
 * keeping y and z unchanged.
 */
using UnityEngine;

public class C_BorderAuto : MonoBehaviour
{
    //Init Settings
    public TextAnchor me_position;

    /* --------------------------------------------MEMETHODS---------------------------------------------- */
    void Start()
    {
        // Screen point (0,0) is the left edge and Screen.width the right edge. Anchors other than
        // the three middle ones leave the position untouched.
        if (me_position == TextAnchor.MiddleLeft) transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Vector3.zero).x, transform.position.y, transform.position.z);
        else if (me_position == TextAnchor.MiddleRight) transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, transform.position.y, transform.position.z);
        else if (me_position == TextAnchor.MiddleCenter) transform.position = new Vector3(0, transform.position.y, transform.position.z);
    }
}
