/*
 * Shows one level tile on a level-select screen and starts that level when the tile is clicked.
 * The static f_Init must run before any f_Set, because f_Set reads the sprites that f_Init loads
 * into static fields shared by every tile. f_Set picks a background, lock and completed mark from
 * a level state and draws the number as one or two digit sprites. f_Click stores the game mode
 * and, if the tile is unlocked, starts a fade that names OnLevel, which hands the mode and level
 * number to the game level.
 */
using UnityEngine;

public class C_Level : MonoBehaviour
{      
    private static Sprite mp_levelBgType_0;
    private static Sprite mp_levelBgType_1;
    private static Sprite mp_levelBgType_2;
    private static Sprite mp_levelBgType_3;
    private static Sprite mp_levelBgType_default;

    /// <summary>
    /// Digit sprites, where index i holds the sprite loaded from numbers/i, so the index equals the
    /// digit shown.
    /// </summary>
    private static Sprite[] mm_numbers = new Sprite[10];

    [SerializeField]
    private SpriteRenderer mh_bg;
    [SerializeField]
    private SpriteRenderer mh_number_1;
    [SerializeField]
    private SpriteRenderer mh_number_10;
    [SerializeField]
    private GameObject mh_lock;
    [SerializeField]
    private GameObject mh_completed;

    [SerializeField]
    private C_GameLevel mc_gameLevel;

    private int m_levelNumber;
    private C_Enums.GameMode me_gameMode;

    public static void f_Init()
    {        
        mp_levelBgType_default = Resources.Load<Sprite>("SelectLevels/type_default");    
        mp_levelBgType_0 = Resources.Load<Sprite>("SelectLevels/type_0");
        mp_levelBgType_1 = Resources.Load<Sprite>("SelectLevels/type_1");
        mp_levelBgType_2 = Resources.Load<Sprite>("SelectLevels/type_2");
        mp_levelBgType_3 = Resources.Load<Sprite>("SelectLevels/type_3");

        for (int i = 0; i < mm_numbers.Length; i++)
        {
            mm_numbers[i] = Resources.Load<Sprite>("SelectLevels/numbers/" + i); 
        }
    }

    /// <summary>
    /// _levelNumber is zero-based, and the tile shows _levelNumber + 1. _levelState 0 locks the
    /// tile, 1 leaves it open without the mark, and any other value shows the completed mark.
    /// </summary>
    public void f_Set(C_Enums.GameMode _gameMode, int _levelState, int _levelNumber)
    {
        m_levelNumber = _levelNumber;

        if (_levelState == 0) // default state
        {
            mh_bg.sprite = mp_levelBgType_default;
            mh_lock.SetActive(true);
            mh_completed.SetActive(false);
        }
        else
        {
            mh_lock.SetActive(false);
            // Any mode other than Cake, Cocktail or IceCream falls back to the fourth background.
            mh_bg.sprite = _gameMode == C_Enums.GameMode.Cake ? mp_levelBgType_0 :
                           _gameMode == C_Enums.GameMode.Cocktail ? mp_levelBgType_1 :
                           _gameMode == C_Enums.GameMode.IceCream ? mp_levelBgType_2 :
                           mp_levelBgType_3;
            if(_levelState == 1)// not pass
                mh_completed.SetActive(false);
            else
                mh_completed.SetActive(true);
        }


        // Numbers 0 to 8 display as the single digits 1 to 9. From 9 on, the displayed number has
        // two digits: for example, 14 displays 15 as tens sprite 1 and ones sprite 5.
        if (_levelNumber < 9)
        {
            mh_number_10.gameObject.SetActive(false);
            // Putting the ones digit back at x 0 re-centres a tile that an earlier call set to a
            // two-digit number.
            mh_number_1.transform.localPosition = new Vector3(0, mh_number_1.transform.localPosition.y, mh_number_1.transform.localPosition.z);
            mh_number_1.sprite = mm_numbers[_levelNumber + 1];
        }
        else
        {
            mh_number_10.gameObject.SetActive(true);
            // Shifts the ones digit right to make room for the tens digit beside it.
            mh_number_1.transform.localPosition = new Vector3(0.064f, mh_number_1.transform.localPosition.y, mh_number_1.transform.localPosition.z);
            int _digit_10 = (_levelNumber + 1) / 10;
            int _digit_1 = (_levelNumber + 1) % 10;
            mh_number_10.sprite = mm_numbers[_digit_10];
            mh_number_1.sprite = mm_numbers[_digit_1];
        }            
    }

    public bool f_Click(C_Enums.GameMode _gameMode)
    {
        me_gameMode = _gameMode;

        if (!mh_lock.activeSelf)
        {
            C_Audio.f_PlayUI(4);
            // OnLevel appears here only as a string, so renaming that method means changing this
            // argument too.
            C_Fader.f_Start(gameObject, "OnLevel", false);
        }           

        // Returns false whether or not the click started the level.
        return false;
    }

    /// <summary>
    /// Reads the mode stored by f_Click, so it relies on a click having run first.
    /// </summary>
    public void OnLevel()
    {
        mc_gameLevel.f_SetGameLevel(me_gameMode, m_levelNumber);
    }
}
