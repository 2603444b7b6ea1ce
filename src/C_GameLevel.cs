/*
 * Runs one playing level: it sets up the background, timer, client queue and counter for a mode
 * and level number, turns mouse press, drag and release into actions on plates, blender, order
 * objects, clients and buttons, and ends the level through the result menu. Input flags and the
 * step counter are static and are shared with other classes through the static getters and
 * setters, while m_gameState gates most input, because clicks only act while it is 0. A level
 * starts with f_SetGameLevel, and each correct order reaches f_IncreaseClientsCompleted, which
 * either advances the queue or declares a win.
 */
using UnityEngine;

public class C_GameLevel : MonoBehaviour
{
    #region Variables

    [SerializeField] GameObject mh_objRoom;
    [SerializeField] GameObject mh_objClients;
    [SerializeField] GameObject mh_objPlates;
    [SerializeField] GameObject mh_objPauseMenu;
    [SerializeField] GameObject mh_buttonPause;
    [SerializeField] GameObject mh_bg_type_0, mh_bg_type_1, mh_bg_type_2, mh_bg_type_3;
    [SerializeField] GameObject mh_plate;
    [SerializeField] GameObject mh_objSelect;
    [SerializeField] GameObject mh_objCake;
    [SerializeField] GameObject mh_objCocktail;
    [SerializeField] GameObject mh_objIceCream;
    [SerializeField] GameObject mh_objOrder_cake;
    [SerializeField] GameObject mh_objOrder_cocktail;
    [SerializeField] GameObject mh_objOrder_icecream;   
    [SerializeField] GameObject mh_objDarkBg;
    [SerializeField] C_TrayPlates mc_TrayPlates;
    [SerializeField] C_Timer mc_Timer;
    [SerializeField] C_Client mc_Client;  
    [SerializeField] C_OrderItem mc_OrderItem;
    [SerializeField] C_NullStateObjects mc_NullStateObjects;
    [SerializeField] C_PauseMenu mc_PauseMenu;
    [SerializeField] C_GameResultMenu mc_GameResultMenu;
    [SerializeField] C_ClientsCounter mc_ClientsCounter;
    [SerializeField] C_Helper mc_Helper;
    
    /// <summary>
    /// Static flags shared with other classes through the static accessors below; they persist
    /// across levels, and among them f_ResetLevel clears only m_isOrderFilling.
    /// </summary>
    static bool m_isGamePaused;
    static bool m_isOrderFilling;
    static bool m_isTrayFilling;
    static bool m_isObjectFollowing;
    static bool m_isOrderFollowing;
    static bool m_isSpoonFollowing;
    
    /// <summary>
    /// Static count of finished clients, kept until f_SetLevel calls f_ResetClientsCompleted.
    /// </summary>
    static int m_clientsCompleted;    
    public static C_Enums.GameMode me_gameMode;
    static int m_levelNumber;
    int m_orderType;             // cake-0, cocktail-1, icecream-2
    /// <summary>
    /// Current step within the order being built; f_UpdateStep and f_SkipStep increment it, and
    /// f_SetLevel and f_ResetLevel set it back to 0.
    /// </summary>
    static int m_step; 
    /// <summary>
    /// Index of the plate being dragged, set on mouse press and put back to -1 on release.
    /// </summary>
    static int m_plateNumber = -1;

    /// <summary>
    /// 0 means the level accepts input; releasing the order on the client sets 1, and E_Ended_Lose
    /// is also checked on release.
    /// </summary>
    int m_gameState;

    #endregion


    public void f_SetDarkBg(bool _state)
    {
        mh_objDarkBg.SetActive(_state);
    }

    public static void f_SetOrderFillingState(bool _state)
    {
        m_isOrderFilling = _state;
    }
    public static bool f_GetOrderFillingState()
    {
        return m_isOrderFilling;
    }

    public static void f_SetTrayFillingState(bool _state)
    {
        m_isTrayFilling = _state;
    }
    public static bool f_GetTrayFillingState()
    {
        return m_isTrayFilling;
    }

    /// <summary>
    /// This setter and the next two play the same sound on every call, whether the flag is being
    /// set or cleared.
    /// </summary>
    public static void f_SetObjectFollowingState(bool _state)
    {
        m_isObjectFollowing = _state;

        C_Audio.f_PlayFX(5, 0.5f);
    }
    public static bool f_GetObjectFollowingState()
    {
        return m_isObjectFollowing;
    }

    public static void f_SetOrderFollowingState(bool _state)
    {
        m_isOrderFollowing = _state;

        C_Audio.f_PlayFX(5, 0.5f);
    }
    public static bool f_GetOrderFollowingState()
    {
        return m_isOrderFollowing;
    }

    public static void f_SetSpoonFollowingState(bool _state)
    {
        m_isSpoonFollowing = _state;

        C_Audio.f_PlayFX(5, 0.5f);
    }
    public static bool f_GetSpoonFollowingState()
    {
        return m_isSpoonFollowing;
    }

    public static void f_SetGamePaused(bool _state)
    {
        m_isGamePaused = _state;
    }
    public static bool f_GetGamePaused()
    {
        return m_isGamePaused;
    }

    /// <summary>
    /// Adds one finished client, refreshes the remaining-clients counter and returns true once the
    /// level's target is met, after calling f_SetWin. Targets are 2 below level 3, 3 for levels 3
    /// to 7, 4 for 8 to 12, 5 for 13 and 14, and 6 for 15. For example, on level 5 with one client
    /// done the count becomes 2, the counter shows 1, 2 is not above 2, so the queue number
    /// advances and false is returned. Levels above 15 only increment the count and return false.
    /// </summary>
    public bool f_IncreaseClientsCompleted() // вызывается, когда заказ верен и осталось завершить клиентов
    {
        m_clientsCompleted++;

        if(m_levelNumber < 3)
        {
            mc_ClientsCounter.f_SetClientsLeft(2 - f_GetClientsCompleted());

            if(f_GetClientsCompleted() > 1)
            {
                f_SetWin(me_gameMode, m_levelNumber);
                return true;
            }

            else
            {
                mc_Client.f_SetNumberByQueue(mc_Client.f_GetNumberByQueue() + 1);
                return false;
            }                       
        }

        else if(m_levelNumber > 2 && m_levelNumber < 8)
        {
            mc_ClientsCounter.f_SetClientsLeft(3 - f_GetClientsCompleted());

            if(f_GetClientsCompleted() > 2)
            {
                f_SetWin(me_gameMode, m_levelNumber);
                return true;
            }           
            else
            {
                mc_Client.f_SetNumberByQueue(mc_Client.f_GetNumberByQueue() + 1);
                return false;
            }                        
        }

        else if(m_levelNumber > 7 && m_levelNumber < 13)
        {
            mc_ClientsCounter.f_SetClientsLeft(4 - f_GetClientsCompleted());

            if(f_GetClientsCompleted() > 3)
            {
                f_SetWin(me_gameMode, m_levelNumber);
                return true;
            }

            else
            {
                mc_Client.f_SetNumberByQueue(mc_Client.f_GetNumberByQueue() + 1);
                return false;
            }            
        }

        else if(m_levelNumber > 12 && m_levelNumber < 15)
        {
            mc_ClientsCounter.f_SetClientsLeft(5 - f_GetClientsCompleted());

            if(f_GetClientsCompleted() > 4)
            {
                f_SetWin(me_gameMode, m_levelNumber);
                return true;
            }
            else
            {
                mc_Client.f_SetNumberByQueue(mc_Client.f_GetNumberByQueue() + 1);
                return false;
            }
        }

        else if(m_levelNumber == 15)
        {
            mc_ClientsCounter.f_SetClientsLeft(6 - f_GetClientsCompleted());
            if(f_GetClientsCompleted() > 5)
            {
                f_SetWin(me_gameMode, m_levelNumber);
                return true;
            }

            else
            {
                mc_Client.f_SetNumberByQueue(mc_Client.f_GetNumberByQueue() + 1);
                return false;
            }                        
        }

        return false;
    }

    /// <summary>
    /// Reports whether the next finished client would complete the level, using the same bands as
    /// f_GetMaxClients: completed + 1 must reach the target. On level 0 with one client done, 1 + 1
    /// &gt; 1 is true; with none done, 0 + 1 &gt; 1 is false. Levels above 15 return false.
    /// </summary>
    public bool f_CheckClientsCompleted()
    {               
        if(m_levelNumber < 3)
        {            
            if(f_GetClientsCompleted() + 1 > 1)
                return true;

            else
                return false;
        }

        else if(m_levelNumber > 2 && m_levelNumber < 8)
        {            
            if(f_GetClientsCompleted() + 1 > 2)
                return true;
            else            
                return false;         
        }

        else if(m_levelNumber > 7 && m_levelNumber < 13)
        {
            if(f_GetClientsCompleted() + 1 > 3)
                return true;

            else
                return false;              
        }

        else if(m_levelNumber > 12 && m_levelNumber < 15)
        {            
            if(f_GetClientsCompleted() + 1 > 4)
                return true;
            else
                return false;           
        }

        else if(m_levelNumber == 15)
        {            
            if(f_GetClientsCompleted() + 1 > 5)
                return true;

            else
                return false;                  
        }

        return false;
    }

    public void f_ResetClientsCompleted()
    {
        m_clientsCompleted = 0;
    }
    public int f_GetClientsCompleted()
    {
        return m_clientsCompleted;
    }

    /// <summary>
    /// Only sets the client's sad emotion; the counter and level state are left unchanged.
    /// </summary>
    public void f_FailClient()
    {
        mc_Client.f_SetEmotion((int)C_Enums.ClientEmotion.E_Sad);
    }
    

    public int f_GetGameState()
    {
        return m_gameState;
    }
    public void f_SetGameState(int _state)
    {
        m_gameState = _state;
    }
    public void f_ResetGameState()
    {
        m_gameState = 0;
    }


    /// <summary>
    /// Stops the timer and hides the pause button before the panel appears, and passes _levelNumber
    /// + 1 for the mode to C_db.
    /// </summary>
    public void f_SetWin(C_Enums.GameMode _gameMode, int _levelNumber)
    {
        mc_Timer.f_StopTimer();
        
        mh_buttonPause.SetActive(false);

        C_db.f_Set(_gameMode, _levelNumber + 1);

        mc_GameResultMenu.f_SetBackground(_gameMode, _levelNumber, true);
    }

    /// <summary>
    /// Same steps as f_SetWin, but without the C_db write.
    /// </summary>
    public void f_SetLose(C_Enums.GameMode _gameMode, int _levelNumber)
    {
        mc_Timer.f_StopTimer();        

        mh_buttonPause.SetActive(false);

        mc_GameResultMenu.f_SetBackground(_gameMode, _levelNumber, false);
    }

    /// <summary>
    /// f_GetMaxClients below reads m_levelNumber, so these assignments have to come first.
    /// </summary>
    public void f_SetLevel(C_Enums.GameMode _gameMode, int _levelNumber)
    {
        me_gameMode = _gameMode;
        m_levelNumber = _levelNumber;
        m_step = 0;
        f_ResetClientsCompleted();

        C_Audio.f_PlayMusicG();
        C_Audio.f_StopFX();
        C_Audio.f_StopLoop();

        mh_objPauseMenu.SetActive(false);
        mh_objDarkBg.SetActive(false);
        mc_ClientsCounter.f_SetClientsLeft(f_GetMaxClients());

        mc_Timer.f_ResetTimer();
        mc_Timer.f_SetMaxTime(mc_Timer.f_GetMaxTime(_gameMode, _levelNumber));
        mc_Timer.f_SetSpritesTimer();

        // Exactly one of the four backgrounds is left active for a listed mode; any other mode
        // value leaves them as they were.
        switch(_gameMode)
        {
            case C_Enums.GameMode.Cake:
                mh_bg_type_0.SetActive(true);
                mh_bg_type_1.SetActive(false);
                mh_bg_type_2.SetActive(false);
                mh_bg_type_3.SetActive(false);
                break;

            case C_Enums.GameMode.Cocktail:
                mh_bg_type_0.SetActive(false);
                mh_bg_type_1.SetActive(true);
                mh_bg_type_2.SetActive(false);
                mh_bg_type_3.SetActive(false);
                break;

            case C_Enums.GameMode.IceCream:
                mh_bg_type_0.SetActive(false);
                mh_bg_type_1.SetActive(false);
                mh_bg_type_2.SetActive(true);
                mh_bg_type_3.SetActive(false);
                break;
            
            case C_Enums.GameMode.Dradetec:
                mh_bg_type_0.SetActive(false);
                mh_bg_type_1.SetActive(false);
                mh_bg_type_2.SetActive(false);
                mh_bg_type_3.SetActive(true);
                break;
        }

        // A full reset runs first, then the order objects return to their start positions, before
        // the client is configured and walks in.
        f_ResetLevel(0);
        f_ResetLevel((int)C_Enums.LevelReset.E_ClientQueue);

        mc_Client.f_SetParameters(_gameMode, _levelNumber);
        mc_Client.f_GoIn();

        mc_TrayPlates.f_TurnOffPlates();
    }
    
    /// <summary>
    /// Keeps only the order object of the requested type active, resets it and its renderers, and
    /// refills the tray. The plate is shown for cake and ice cream and hidden for cocktail. The
    /// other objects are turned off only when the requested one was inactive, and an unknown type
    /// only stores m_orderType.
    /// </summary>
    public void f_SetTable(int _orderType, int _levelNumber)
    {
        m_orderType = _orderType;       

        switch(_orderType)
        {
            case (int)C_Enums.OrderType.E_Cake:
                
                if(!mh_objCake.activeSelf)
                {
                    mh_objCake.SetActive(true);

                    if(mh_objCocktail.activeSelf || mh_objIceCream.activeSelf)
                    {
                        mh_objCocktail.SetActive(false);
                        mh_objIceCream.SetActive(false);
                    }
                }

                mh_plate.SetActive(true);            

                mh_objCake.GetComponent<C_Cake>().f_ResetCake();
                mh_objCake.GetComponent<C_Cake>().f_ResetRenderers();
                mc_TrayPlates.f_SetPlates(_orderType, _levelNumber, 0);
                break;

            case (int)C_Enums.OrderType.E_Cocktail:

                if(!mh_objCocktail.activeSelf)
                {
                    mh_objCocktail.SetActive(true);

                    if(mh_objCake.activeSelf || mh_objIceCream.activeSelf)
                    {
                        mh_objCake.SetActive(false);
                        mh_objIceCream.SetActive(false);
                    }
                }

                mh_plate.SetActive(false);
                
                mh_objCocktail.GetComponent<C_Cocktail>().f_ResetCocktail();
                mh_objCocktail.GetComponent<C_Cocktail>().f_ResetRenderers();
                mc_TrayPlates.f_SetPlates(_orderType, _levelNumber, 0);              
                break;

            case (int)C_Enums.OrderType.E_IceCream:
                
                if(!mh_objIceCream.activeSelf)
                {
                    mh_objIceCream.SetActive(true);

                    if(mh_objCake.activeSelf || mh_objCocktail.activeSelf)
                    {
                        mh_objCake.SetActive(false);
                        mh_objCocktail.SetActive(false);
                    }
                }                
                
                mh_plate.SetActive(true);                

                mh_objIceCream.GetComponent<C_IceCream>().f_ResetIceCream();
                mh_objIceCream.GetComponent<C_IceCream>().f_ResetRenderers();
                mc_TrayPlates.f_SetPlates(_orderType, _levelNumber, 0);             
                break;
        }
    }    

    /// <summary>
    /// Shows the level root, pause button, room, clients and plates; the pause menu and dark
    /// background are switched off later in f_SetLevel.
    /// </summary>
    public void f_ShowGameLevel()
    {
        this.gameObject.SetActive(true);
        mh_buttonPause.SetActive(true);

        mh_objRoom.SetActive(true);
        mh_objClients.SetActive(true);
        mh_objPlates.SetActive(true);
    }    

    /// <summary>
    /// timeScale 0 stops time-based motion. The Play and Replay branches of onButtonClick do not
    /// change timeScale, because C_Button.f_Click sets it back to 1 before any button reaches them.
    /// </summary>
    public void f_SetPauseMenu()
    {
        Time.timeScale = 0;
        mh_objPauseMenu.SetActive(true);
        mh_objDarkBg.SetActive(true);
        mh_buttonPause.SetActive(false);
        mc_PauseMenu.f_SetBg(me_gameMode);
    }

    /// <summary>
    /// Random.Range with integers excludes the upper bound, so the result is 0 to 14.
    /// </summary>
    static int f_GetRandomDifficulty()
    {
        return Random.Range(0, 15);
    }

    /// <summary>
    /// _reset selects the kind of reset: 0 is the full reset, E_ClientGoIn clears only the order
    /// item state before the shared part, E_Order rescales the plates through the tray, and
    /// E_ClientQueue returns each order object to its stored start position.
    /// </summary>
    public void f_ResetLevel(int _reset)
    {        
        if(_reset == 0 || _reset == (int)C_Enums.LevelReset.E_ClientGoIn)
        {
            if(_reset == 0)
            {
                    // The full reset also clears the client lists, stops coroutines on the order
                    // objects, tray, client and plates, stops the helper count and puts the queue
                    // back to the first client.
                    mc_Client.f_ResetLists();

                    C_OrderItem.f_SetState(false);

                    mh_objCake.GetComponent<C_Cake>().StopAllCoroutines();
                    mh_objCocktail.GetComponent<C_Cocktail>().StopAllCoroutines();
                    mh_objIceCream.GetComponent<C_IceCream>().StopAllCoroutines();

                    mc_TrayPlates.StopAllCoroutines();
                    mc_Client.StopAllCoroutines();                    

                    mc_Helper.f_StopCount();

                    mc_Client.f_SetNumberByQueue((int)C_Enums.ClientNumberByQueue.E_First);
                
                    // f_GetPlate must accept indices 0 to 3 here.
                    for(int i = 0; i < 4; i++)
                    {
                        mc_TrayPlates.f_GetPlate(i).GetComponent<C_Plate>().StopAllCoroutines();
                    }
            }

            else if(_reset == (int)C_Enums.LevelReset.E_ClientGoIn)
            {
                C_OrderItem.f_SetState(false);
            }


            // This part is shared by both resets: the step, order dictionary, plates, order, game
            // state and order-filling flag all go back to their start values.
            m_step = 0;            
            C_OrderItem.md_OrderItem.Clear();

            mc_TrayPlates.f_ClearPlates();
            mc_TrayPlates.f_SetNullPositions();
            mc_OrderItem.f_ResetOrder();

            f_ResetGameState();

            m_isOrderFilling = false;
        }

        else if(_reset == (int)C_Enums.LevelReset.E_Order)
        {
            mc_TrayPlates.f_ScalePlates(true, 2.5f);
        }

        else if(_reset == (int)C_Enums.LevelReset.E_ClientQueue)
        {
            mh_objCake.GetComponent<C_Cake>().f_ResetCake();
            // Start positions come from f_GetOrders in the order cake, cocktail, ice cream; these
            // are the same indices used when a lost order is dropped in Update.
            mh_objCake.transform.localPosition = mc_NullStateObjects.f_GetOrders()[0];

            mh_objCocktail.GetComponent<C_Cocktail>().f_ResetCocktail();
            mh_objCocktail.transform.localPosition = mc_NullStateObjects.f_GetOrders()[1];

            mh_objIceCream.GetComponent<C_IceCream>().f_ResetIceCream();
            mh_objIceCream.transform.localPosition = mc_NullStateObjects.f_GetOrders()[2];
        }
    }

    /// <summary>
    /// Client target for each level band, matching f_IncreaseClientsCompleted; levels above 15 get
    /// 0.
    /// </summary>
    public int f_GetMaxClients()
    {        
        if(m_levelNumber < 3)
            return 2;

        else if(m_levelNumber > 2 && m_levelNumber < 8)
            return 3;

        else if(m_levelNumber > 7 && m_levelNumber < 13)
            return 4;

        else if(m_levelNumber > 12 && m_levelNumber < 15)
            return 5;

        else if(m_levelNumber == 15)
            return 6;

        return 0;
    }

    /// <summary>
    /// Checks cake, then cocktail, then ice cream, and returns the position of the first active
    /// one, or Vector3.zero if none is active.
    /// </summary>
    public Vector3 f_GetOrderPosition()
    {
        Vector3 l_newPosition = Vector3.zero;

        if(mh_objCake.activeSelf)
            l_newPosition = mh_objCake.GetComponent<C_Cake>().f_GetCakePosition();

        else if(mh_objCocktail.activeSelf)
            l_newPosition = mh_objCocktail.GetComponent<C_Cocktail>().f_GetCocktailPosition();

        else if(mh_objIceCream.activeSelf)
            l_newPosition = mh_objIceCream.GetComponent<C_IceCream>().f_GetIceCreamPosition();

        return l_newPosition;
    }

    /// <summary>
    /// Advances the shared step without updating any order table, unlike f_UpdateStep.
    /// </summary>
    public static void f_SkipStep()
    {
        m_step++;
    }


    /// <summary>
    /// Entry point for a level: hides level select, shows the level objects, then sets up the mode
    /// and level.
    /// </summary>
    public void f_SetGameLevel(C_Enums.GameMode _gameMode, int _level)
    {
        mh_objSelect.SetActive(false);

        f_ShowGameLevel();

        f_SetLevel(_gameMode, _level);
    }
    public C_Enums.GameMode f_GetGameMode()
    {
        return me_gameMode;
    }

    public int f_GetLevelNumber()
    {
        return m_levelNumber;
    }

    /// <summary>
    /// Play hides the pause overlay and resumes sound effects and loops.
    /// </summary>
    public void onButtonClick(C_Enums.Button _button)
    {         
        if(_button == C_Enums.Button.Pause)
        {
            f_SetPauseMenu();
        }

        else if(_button == C_Enums.Button.Play)
        {
            mh_objPauseMenu.SetActive(false);
            mh_objDarkBg.SetActive(false);
            mh_buttonPause.SetActive(true);
            C_Audio.f_UnPauseFX();
            C_Audio.f_UnPauseLoop();
        }       

        else if(_button == C_Enums.Button.Replay)
        {            
            // Replay goes through the fader: OnReplay is called on this object by name once the
            // fader is fully opaque.
            C_Fader.f_Start(this.gameObject, "OnReplay", false);
        }
    }

    /// <summary>
    /// m_step starts at 0, so the first call passes step 1 to the table, and only the order type
    /// that matches _orderType is updated.
    /// </summary>
    public void f_UpdateStep(int _orderType, int _elementType) // шаг
    {
        m_step++;

        if(_orderType == (int)C_Enums.OrderType.E_Cake)
            mh_objCake.GetComponent<C_Cake>().f_SetCakeTable(m_levelNumber, m_step, _elementType);

        if(_orderType == (int)C_Enums.OrderType.E_Cocktail)
            mh_objCocktail.GetComponent<C_Cocktail>().f_SetCocktailTable(m_levelNumber, m_step, _elementType);

        if(_orderType == (int)C_Enums.OrderType.E_IceCream)
            mh_objIceCream.GetComponent<C_IceCream>().f_SetIceCreamTable(m_levelNumber, m_step, _elementType);
    }

   
    /// <summary>
    /// Each frame runs at most one branch: press, hold or release. The press branch raycasts from
    /// the mouse with 3D physics up to 10 units and stores the hit in the shared C_Core.m_hit,
    /// which the release branch reads again.
    /// </summary>
    void Update()
    {
        if(Input.GetMouseButtonDown(0)) // начало движения предмета
        {              
            if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out C_Core.m_hit, 10.0f))
            {
                // Button clicks are not gated by the game state or filling flags.
                if(C_Core.m_hit.collider.CompareTag("but"))
                {
                    C_Core.m_hit.collider.GetComponent<C_Button>().f_Click();
                }

                else if(C_Core.m_hit.collider.CompareTag("plate"))
                {
                    // A plate can be picked up only when no order or tray filling is running, the
                    // order item is not ready and the game state is 0.
                    if(f_GetOrderFillingState() == false && f_GetTrayFillingState() == false && C_OrderItem.f_GetState() == false && f_GetGameState() == 0)
                    {
                        // For ice cream the spoon is used on step 1 below level 5, on steps 1 and
                        // 2 for levels 5 to 9, and on steps 1 to 3 from level 10. For example,
                        // level 7 at step 2 picks the spoon, while level 3 at step 2 picks the
                        // plain object.
                        if(m_orderType == (int)C_Enums.OrderType.E_IceCream && ((m_levelNumber < 5 && m_step == 1) || (m_levelNumber > 4 && m_levelNumber < 10 && m_step == 1) || (m_levelNumber > 4 && m_levelNumber < 10 && m_step == 2) || (m_levelNumber > 9 && m_step == 1) || (m_levelNumber > 9 && m_step == 2) || ((m_levelNumber > 9 && m_step == 3))))
                        {              
                            f_SetSpoonFollowingState(true);
                        }
                        else
                        {                        
                            f_SetObjectFollowingState(true);   
                        }
                      
                        // The plate number is kept so the hold branch, and the spoon release,
                        // reach the same plate without another raycast.
                        m_plateNumber = C_Core.m_hit.collider.GetComponentInParent<C_Plate>().f_GetPlateNumber();

                        mc_Helper.f_StopCount();
                    }
                }

                else if(C_Core.m_hit.collider.CompareTag("blender"))
                {
                    // The blender responds whenever no order filling runs and the game state is 0,
                    // and it passes the current step to the cocktail.
                    if(f_GetOrderFillingState() == false && f_GetGameState() == 0)
                    {
                        C_Core.m_hit.collider.GetComponentInParent<C_Cocktail>().f_MixCocktail(m_step);
                        mc_Helper.f_StopCount();
                    }
                }

                else if(C_Core.m_hit.collider.CompareTag("order"))
                {
                    // The finished order can be grabbed only while it is ready, not already being
                    // dragged, the game state is 0 and the client has no animation playing.
                    if(C_OrderItem.f_GetState() == true && f_GetOrderFollowingState() == false && f_GetGameState() == 0 && mc_Client.f_GetHasAnimation() == false)
                    {
                        
                        f_SetOrderFollowingState(true);
                        mc_Helper.f_StopCount();
                    }
                }

                else if(C_Core.m_hit.collider.CompareTag("client") && f_GetGameState() == 0)
                {
                    // Clicks on a client are forwarded only while the game state is 0.
                    C_Core.m_hit.collider.GetComponent<C_Client>().f_ClickClient();
                }
            }
        }

        else if(Input.GetMouseButton(0))                    // тащим объект
        {
            // Object and spoon drags both move the plate picked on press, using the stored plate
            // number.
            if(f_GetObjectFollowingState() == true || f_GetSpoonFollowingState() == true)
            {
                mc_TrayPlates.f_GetPlate(m_plateNumber).f_Follow(m_orderType, m_levelNumber, m_step);
            }

            else if(C_OrderItem.f_GetState() == true && f_GetOrderFollowingState() == true)
            {
                // Only the first active order object follows the pointer, checked in the order
                // cake, cocktail, ice cream.
                if(mh_objCake.activeSelf)
                {
                    mh_objCake.GetComponent<C_Cake>().f_FollowPoint();
                }

                else if(mh_objCocktail.activeSelf)
                {
                    mh_objCocktail.GetComponent<C_Cocktail>().f_FollowPoint();
                }

                else if(mh_objIceCream.activeSelf)
                {
                    mh_objIceCream.GetComponent<C_IceCream>().f_FollowPoint();
                }
            }            
        }

        else if(Input.GetMouseButtonUp(0))
        {
            if(f_GetObjectFollowingState() == true)           // отпускаем объект (проверка происходит в классе тарелки)
            {            
                // Uses the collider hit on press rather than a new raycast, so the release goes to
                // the plate that was picked up.
                C_Core.m_hit.collider.GetComponentInParent<C_Plate>().f_Release(m_orderType, m_levelNumber, m_step);        

                f_SetObjectFollowingState(false);
                m_plateNumber = -1;
            }

            else if(f_GetSpoonFollowingState() == true)           // отпускаем объект (проверка происходит в классе тарелки)
            {
                // In this branch the flag is cleared before the release, while the object branch
                // clears it after.
                f_SetSpoonFollowingState(false);         
                mc_TrayPlates.f_GetPlate(m_plateNumber).f_Release(m_orderType, m_levelNumber, m_step);
         
                m_plateNumber = -1;
            }


            else if(f_GetOrderFollowingState() == true && C_OrderItem.f_GetState() == true)
            {
                if(f_GetGameState() == 0)
                {     
                    // Setting state 1 blocks further press actions, which require state 0, while
                    // the order lands on the client at 0.6 scale.
                    f_SetGameState(1);

                    C_OrderItem.f_SetState(false);
                    f_SetOrderFollowingState(false);

                    if(mh_objCake.activeSelf)
                    {
                        mh_objCake.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                        mh_objCake.GetComponent<C_Cake>().f_LandToClient();
                    }

                    else if(mh_objCocktail.activeSelf)
                    {
                        mh_objCocktail.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                        mh_objCocktail.GetComponent<C_Cocktail>().f_LandToClient();
                    }

                    else if(mh_objIceCream.activeSelf)
                    {
                        mh_objIceCream.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                        mh_objIceCream.GetComponent<C_IceCream>().f_LandToClient();
                    }
                }

                else if(f_GetGameState() == (int)C_Enums.GameState.E_Ended_Lose)
                {
                    // If the level was lost during the drag, the order returns to its start
                    // position instead of being delivered.
                    C_OrderItem.f_SetState(false);
                    f_SetOrderFollowingState(false);

                    if(mh_objCake.activeSelf)
                    {
                        mh_objCake.transform.localPosition = mc_NullStateObjects.f_GetOrders()[0];
                    }

                    else if(mh_objCocktail.activeSelf)
                    {
                        mh_objCocktail.transform.localPosition = mc_NullStateObjects.f_GetOrders()[1];
                    }

                    else if(mh_objIceCream.activeSelf)
                    {
                        mh_objIceCream.transform.localPosition = mc_NullStateObjects.f_GetOrders()[2];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called by name from the fader; f_SetGameLevel runs f_SetLevel, which performs
    /// f_ResetLevel(0) again after the reset here.
    /// </summary>
    public void OnReplay()
    {
        mh_objPauseMenu.SetActive(false);
        mh_objDarkBg.SetActive(false);
        mh_buttonPause.SetActive(true);

        mc_GameResultMenu.gameObject.SetActive(false);
        mh_objDarkBg.SetActive(false);

        f_ResetLevel(0);
        f_SetGameLevel(me_gameMode, m_levelNumber);
    }
}
