/*
 * Keeps one best value per game mode in PlayerPrefs, under the keys "0" to "3" for Cake, Cocktail,
 * IceCream and Dradetec. f_Init creates any missing key with 0, so f_Get finds a value for every
 * named mode, and f_Set only ever raises a stored value.
 */
using UnityEngine;

public class C_db : MonoBehaviour
{
    private const string mk_db_0 = "0";
    private const string mk_db_1 = "1";
    private const string mk_db_2 = "2";
    private const string mk_db_3 = "3";
    public static void f_Init()
    {
        if(!PlayerPrefs.HasKey(mk_db_0))
        {
            PlayerPrefs.SetInt(mk_db_0, 0);
        }
        if (!PlayerPrefs.HasKey(mk_db_1))
        {
            PlayerPrefs.SetInt(mk_db_1, 0);
        }
        if (!PlayerPrefs.HasKey(mk_db_2))
        {
            PlayerPrefs.SetInt(mk_db_2, 0);
        }
        if (!PlayerPrefs.HasKey(mk_db_3))
        {
            PlayerPrefs.SetInt(mk_db_3, 0);
        }
    }
    /// <summary>
    /// Keys follow the enum order, so a new mode needs its own key here, in f_Init and in f_Set.
    /// </summary>
    public static int f_Get(C_Enums.GameMode _gameMode)
    {
        if(_gameMode == C_Enums.GameMode.Cake)
        {
            return PlayerPrefs.GetInt(mk_db_0);
        }
        else if(_gameMode == C_Enums.GameMode.Cocktail)
        {
            return PlayerPrefs.GetInt(mk_db_1);
        }
        else if (_gameMode == C_Enums.GameMode.IceCream)
        {
            return PlayerPrefs.GetInt(mk_db_2);
        }
        else if (_gameMode == C_Enums.GameMode.Dradetec)
        {
            return PlayerPrefs.GetInt(mk_db_3);
        }
        // Reached only for a GameMode value outside the four named ones, such as a cast int.
        return -1;
    }
    public static void f_Set(C_Enums.GameMode _gameMode, int _value)
    {
        if (_gameMode == C_Enums.GameMode.Cake)
        {
            // A value is written and saved to disk only when it is larger than the stored one:
            // with 3 stored, 2 is ignored and 5 replaces it. Equal values are also ignored.
            if (_value > f_Get(_gameMode))
            {
                PlayerPrefs.SetInt(mk_db_0, _value);
                PlayerPrefs.Save();
            }
        }
        else if (_gameMode == C_Enums.GameMode.Cocktail)
        {
            if (_value > f_Get(_gameMode))
            {
                PlayerPrefs.SetInt(mk_db_1, _value);
                PlayerPrefs.Save();
            }
        }
        else if (_gameMode == C_Enums.GameMode.IceCream)
        {
            if (_value > f_Get(_gameMode))
            {
                PlayerPrefs.SetInt(mk_db_2, _value);
                PlayerPrefs.Save();
            }
        }
        else if (_gameMode == C_Enums.GameMode.Dradetec)
        {
            if (_value > f_Get(_gameMode))
            {
                PlayerPrefs.SetInt(mk_db_3, _value);
                PlayerPrefs.Save();
            }
        }
    }
}
