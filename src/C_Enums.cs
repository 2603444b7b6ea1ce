using UnityEngine;

public class C_Enums
{
    //for our scene buttons
    public enum Button   
    {
        Quit,
        GoDradetec,
        GoRate,
        GoMenu,
        GoSelectType,
        GoSelectLevel,
        Pause,
        Play,
        NextLevel,
        Replay,
        SoundOn,
        SoundOff,
        Left,
        Right,
        ReturnToSelectType
    }
    /// <summary>
    /// Each mode maps to one save key in C_db; adding a mode needs a new key there.
    /// </summary>
    public enum GameMode
    {
        Cake,
        Cocktail,
        IceCream,
        Dradetec
    }
}
