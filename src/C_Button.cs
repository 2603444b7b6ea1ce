/*
 * On click, restores normal time, briefly shrinks the button, plays a UI sound, then passes its
 * enum value to the main menu handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Button : MonoBehaviour
{
    //Init settings
    [SerializeField]
    C_Enums.Button me_button;

    public void f_Click()
    {
        // WaitForSeconds counts scaled time, so with Time.timeScale at 0 the coroutine would never
        // get past its wait.
        Time.timeScale = 1;
        StartCoroutine("Click");
    }
    IEnumerator Click()
    {
        //Bounce the button
        transform.localScale = new Vector3(0.95f, 0.95f, 1);
        yield return new WaitForSeconds(0.13f);
        // The menu handler runs only after the 0.13 s bounce ends, together with clip 4 (play) or
        // clip 5 (navigation click).
        transform.localScale = Vector3.one;

        //Play sound
        if (me_button == C_Enums.Button.Play || me_button == C_Enums.Button.GoSelectType) C_Audio.f_PlayUI(4);
        else C_Audio.f_PlayUI(5);

        //Call the method
        C_MainMenu.mc_this.onMainMenuButtonClick(me_button);
    }
}
