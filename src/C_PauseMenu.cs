/*
 * Sets the pause screen background to the sprite for the current game mode, indexed by the mode's
 * enum value.
 */
using UnityEngine;


public class C_PauseMenu : MonoBehaviour 
{
    [SerializeField]
    private Sprite[] mm_PauseBg;
    [SerializeField]
    private SpriteRenderer mh_objPauseMenu;

    public void f_SetBg(C_Enums.GameMode _gameMode)
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = mm_PauseBg[(int)_gameMode];
    }
}
