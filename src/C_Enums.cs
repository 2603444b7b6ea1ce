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
    public enum ClientEmotion
    {
        E_Neutral = 0,
        E_Happy = 1,
        E_Sad = 2,
        E_BodyStart = 3
    }
    /// <summary>
    /// Client looks; COUNT is 3: at least 2, since f_SetNewClient redraws until the look differs
    /// from the last one, and under 10, since the sprite paths join type and slot.
    /// </summary>
    public enum ClientNumberByType
    {
        NUMBER_0 = 0,
        COUNT = 3
    }
    public enum ClientNumberByQueue
    {
        E_First = 1
    }
    public enum GameState
    {
        E_Ended_Lose = -1
    }
    //indices into C_Audio.mmp_clip
    public enum FX
    {
        E_Pop = 7,
        E_PopOut = 8,
        E_Woosh = 16,
        E_Happy = 18
    }
    public enum FXLoop
    {
        E_Alert = 6
    }
    //codes of C_GameLevel.f_ResetLevel
    public enum LevelReset
    {
        E_ClientGoIn = 1,
        E_Order = 2,
        E_ClientQueue = 3
    }
    public enum OrderType
    {
        E_Cake = 0,
        E_Cocktail = 1,
        E_IceCream = 2
    }
    //helper step at which the finger slides from the finished dish to the client
    public enum ToppingsCounter
    {
        E_Cake = 7,
        E_Cocktail = 7,
        E_IceCream = 13
    }
    public enum PlatesOrder
    {
        INDEXSIMPLE = 0,
        INDEXELABORATED = 3
    }
    //positions in the object[] parameters of C_Client coroutines
    public enum ParametersToEmotion
    {
        EMOTION = 0
    }
    public enum ParamsClientGoOUt
    {
        STATE = 0
    }
    public enum ParamsTableAnimationEnd
    {
        MODE = 0,
        ORDER = 1,
        TOPPINGSCOUNT = 2
    }
    public enum ParamsTableAnimationStart
    {
        MODE = 0,
        ORDER = 1
    }
}
