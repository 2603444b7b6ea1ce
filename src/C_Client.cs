/*
 * Runs one customer through its cycle of walking in, showing an order bubble, taking a click,
 * being served and walking out. f_GoIn starts goIn, which slides the client from x 2.5 to 0 while
 * walkingAnimation loops, fades in the table, pops the bubble and then requests an order.
 * f_ClickClient hides the bubble and passes the order to mc_GameLevel, and f_SetEndTable plays the
 * serving sequence. f_GoOut leaves either happy or after clearing the table, then brings in a
 * fresh client through f_GoIn. The faces come from the static md_clients, so f_Init must run
 * before any client calls f_SetNewClient.
 */
using Firebase;
using Firebase.Analytics;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class C_Client : MonoBehaviour {

    [SerializeField] private AnimationCurve animationY;
    [SerializeField] private C_OrderItem mc_OrderItem;
    [SerializeField] private C_GameLevel mc_GameLevel;
    [SerializeField] private C_TrayPlates mc_TrayPlates;
    [SerializeField] private GameObject mh_bubble;
    [SerializeField] private BoxCollider mh_collider;
    [SerializeField] private C_Timer mc_Timer;
    [SerializeField] private GameObject mh_objHands;
    [SerializeField] private SpriteRenderer mh_head;
    [SerializeField] private SpriteRenderer mh_body;
    [SerializeField] private GameObject mh_objCake;
    [SerializeField] private GameObject mh_objCocktail;
    [SerializeField] private GameObject mh_objIceCream;
    [SerializeField] private GameObject[] mmh_traysTable;
    [SerializeField] private GameObject[] mmh_platesTable;
    [SerializeField] private GameObject mh_objBubbleCenter;
    [SerializeField] private GameObject mh_objClientCenter;
    [SerializeField] private GameObject mh_objFirework;
    [SerializeField] private GameObject m_fireworkPrefab;
    /// <summary>
    /// Shared by every client and keyed by client type index; each entry holds four sprites,
    /// indexed by C_Enums.ClientEmotion values such as E_Neutral and E_BodyStart.
    /// </summary>
    [SerializeField] private static Dictionary<int, Sprite[]> md_clients = new Dictionary<int, Sprite[]>();
    [SerializeField] private C_Helper mc_Helper;

    /// <summary>
    /// Static, so a call to f_SetParameters on any client changes the game mode for all of them.
    /// </summary>
    public static C_Enums.GameMode me_gameMode;

    /// <summary>
    /// Set to true by f_SetEndTable and cleared once the fireworks finish or a new client is
    /// chosen, so it spans the whole serving animation.
    /// </summary>
    bool hasAnimation = false;
    int m_levelNumber;
    int m_orderType;
    /// <summary>
    /// -1 means no queue slot or type is assigned yet.
    /// </summary>
    int m_numberByQueue = -1;
    int m_numberByType = -1;

    List<int> ml_toppingsUsed = new List<int>();
    List<int> ml_decorationsUsed = new List<int>();
    List<int> ml_ballsUsed = new List<int>();
    List<int> ml_jamsUsed = new List<int>();
    List<int> ml_basesUsed = new List<int>();

    // Use this for initialization
    public static void f_Init() {
        // Fills the sprite cache once per client type; Dictionary.Add throws on a key that already
        // exists, so a second call fails.
        for (int i = 0; i < (int)C_Enums.ClientNumberByType.COUNT; i++) {

            Sprite[] msp_clients = new Sprite[4];
            for (int y = 0; y < msp_clients.Length; y++) {
                // The two indexes are joined as text, so for i = 3 and y = 2 the path is
                // "Room/Clients/client_3/client_32".
                msp_clients[y] = Resources.Load<Sprite>("Room/Clients/client_" + i + "/client_" + i + y);
            }
            md_clients.Add(i, msp_clients);
        }
    }

    public bool f_GetHasAnimation() {
        return hasAnimation;
    }

    public void f_SetHasAnimation(bool _state) {
        hasAnimation = _state;
    }

    public void f_ResetHasAnimation() {
        hasAnimation = false;
    }

    public void f_SetParameters(C_Enums.GameMode _gameMode, int _level) {
        me_gameMode = _gameMode;
        m_levelNumber = _level;

        f_SetNewClient();
    }

    /// <summary>
    /// Picks a client type that differs from the previous one and shows its neutral head and
    /// starting body.
    /// </summary>
    public void f_SetNewClient() {

        f_ResetHasAnimation();
        int number;
        // Rerolls until the type changes, so two clients in a row never look alike. Starting from
        // -1, the first roll is always accepted. The loop needs at least two types between
        // NUMBER_0 and COUNT, because the integer Random.Range excludes its upper bound.
        do {
            number = UnityEngine.Random.Range((int)C_Enums.ClientNumberByType.NUMBER_0, (int)C_Enums.ClientNumberByType.COUNT);

        } while (number == f_GetNumberByType());

        f_SetNumberByType(number);

        mh_head.sprite = md_clients[f_GetNumberByType()][(int)C_Enums.ClientEmotion.E_Neutral];
        mh_body.sprite = md_clients[f_GetNumberByType()][(int)C_Enums.ClientEmotion.E_BodyStart];
    }

    /// <summary>
    /// f_ResetLists stops every coroutine on this client and disables the collider before
    /// mc_OrderItem picks the order and returns its type.
    /// </summary>
    public void f_YieldOrder() {
        f_ResetLists();
        m_orderType = mc_OrderItem.f_SetOrder(me_gameMode, m_levelNumber);
    }

    public int f_GetOrderType() {
        return m_orderType;
    }

    public void f_SetNumberByQueue(int _number) {
        m_numberByQueue = _number;
    }

    public void f_ResetNumberByQueue() {
        m_numberByQueue = -1;
    }

    public int f_GetNumberByQueue() {
        return m_numberByQueue;
    }

    public int f_GetNumberByType() {
        return m_numberByType;
    }

    public void f_SetNumberByType(int _number) {
        m_numberByType = _number;
    }

    public void f_ResetNumberByType() {
        m_numberByType = -1;
    }

    public void f_ResetLists() {
        // StopAllCoroutines cancels any running walk, emotion, bubble or table animation, so a
        // caller that still needs one must restart it afterwards.
        StopAllCoroutines();

        mh_collider.enabled = false;
        ml_ballsUsed.Clear();
        ml_decorationsUsed.Clear();
        ml_jamsUsed.Clear();
        ml_toppingsUsed.Clear();
        ml_basesUsed.Clear();
    }

    public Vector3 f_GetHandsPosition() {
        return mh_objHands.transform.position;
    }

    public void f_SetEmotion(int _emotion) {
        // A string-named StartCoroutine accepts only one argument, so the emotion is boxed into an
        // array and read back at index ParametersToEmotion.EMOTION.
        object[] parms = new object[] { _emotion };

        StartCoroutine("emotionAnimation", parms);
    }

    /// <summary>
    /// Moves the head 0.01 units up for happy or down for sad, swaps in the emotion sprite at the
    /// peak, and then moves it back. Any other emotion gives a zero-length move but still swaps the
    /// sprite.
    /// </summary>
    IEnumerator emotionAnimation(object[] parms) {
        float startYHead = mh_head.transform.localPosition.y;
        float endYHead = startYHead;
        Vector3 startPosHead = new Vector3(mh_head.transform.localPosition.x
                                            , startYHead
                                            , mh_head.transform.localPosition.z);

        if ((int)parms[(int)C_Enums.ParametersToEmotion.EMOTION] == (int)C_Enums.ClientEmotion.E_Happy) {

            endYHead = startYHead + 0.01f;
        } else if ((int)parms[(int)C_Enums.ParametersToEmotion.EMOTION] == (int)C_Enums.ClientEmotion.E_Sad) {

            endYHead = startYHead - 0.01f;
            // A sad client flags the level as lost at once, but f_SetLose waits until the
            // animation and a two-second pause have ended.
            mc_GameLevel.f_SetGameState((int)C_Enums.GameState.E_Ended_Lose);
        }

        Vector3 endPosHead = new Vector3(mh_head.transform.localPosition.x
                                            , endYHead
                                            , mh_head.transform.localPosition.z);

        float _step = 0;

        if ((int)parms[(int)C_Enums.ParametersToEmotion.EMOTION] == (int)C_Enums.ClientEmotion.E_Happy) {
            C_Audio.f_PlayFX((int)C_Enums.FX.E_Happy);
        }

        while (_step < 1f) {

            mh_head.transform.localPosition = Vector3.Lerp(startPosHead, endPosHead, _step);
            // At a rate of 5.7 per second, each half of the bob takes about 0.18 s.
            _step += Time.deltaTime * 5.7f;

            yield return null;
        }

        _step = 0;
        mh_head.transform.localPosition = endPosHead;
        mh_head.sprite = md_clients[f_GetNumberByType()][(int)parms[(int)C_Enums.ParametersToEmotion.EMOTION]];

        while (_step < 1f) {

            mh_head.transform.localPosition = Vector3.Lerp(endPosHead, startPosHead, _step);
            _step += Time.deltaTime * 5.7f;

            yield return null;
        }

        mh_head.transform.localPosition = startPosHead;

        yield return new WaitForSeconds(2);

        if ((int)parms[(int)C_Enums.ParametersToEmotion.EMOTION] == (int)C_Enums.ClientEmotion.E_Sad) {
            mc_GameLevel.f_SetLose(me_gameMode, m_levelNumber);
        }

    }

    public void f_GoIn() {
        // The bubble starts at zero scale, so it stays hidden during the walk until showBubble
        // grows it.
        mh_bubble.transform.localScale = new Vector3(0f, 0f, 1f);
        StartCoroutine("goIn");
    }

    IEnumerator goIn() {
        Vector3 startClientPos = new Vector3(2.5f, gameObject.transform.position.y, gameObject.transform.position.z);
        Vector3 endClientPos = new Vector3(0, gameObject.transform.position.y, gameObject.transform.position.z);

        float _step = 0f;

        f_SetEmotion((int)C_Enums.ClientEmotion.E_Neutral);

        StartCoroutine("walkingAnimation");
        C_Audio.f_PlayLoop((int)C_Enums.FXLoop.E_Alert);
        // Fades in the tray and plate for the current game mode while the client walks.
        f_SetStartTable();

        while (_step < 1f) {

            gameObject.transform.position = Vector3.Lerp(startClientPos, endClientPos, _step);
            // At a rate of 0.275 per second, the walk from x 2.5 to 0 takes about 3.6 s.
            _step += Time.deltaTime * 0.275f;

            yield return null;
        }

        StopCoroutine("walkingAnimation");
        C_Audio.f_StopLoop();
        gameObject.transform.position = endClientPos;
        // Stopping walkingAnimation partway through can leave the head and body offset by the
        // curve, so both are snapped back to their resting local positions.
        mh_head.transform.localPosition = new Vector3(0f, 0.555f, -0.1f);
        mh_body.transform.localPosition = new Vector3(0f, 0.15f, 0f);
        StartCoroutine("showBubble");

        yield return new WaitForSeconds(0.5f);

        // f_YieldOrder disables the collider through f_ResetLists, so the collider has to be
        // enabled after this call, not before it.
        f_YieldOrder();

        mh_collider.enabled = true;

    }

    /// <summary>
    /// One bounce takes 0.5 s. The animationY curve value is added to the base heights of the head,
    /// body and hands, and the hands always use a base of -0.1.
    /// </summary>
    IEnumerator walkingAnimation() {

        float _step = 0f;
        float posYHead = mh_head.transform.localPosition.y;
        float posYBody = mh_body.transform.localPosition.y;
        float posYHands = -0.1f;

        while (_step < 1f) {

            mh_head.transform.localPosition = new Vector3(mh_head.transform.localPosition.x, posYHead + animationY.Evaluate(_step), -0.1f);
            mh_body.transform.localPosition = new Vector3(mh_body.transform.localPosition.x, posYBody + animationY.Evaluate(_step), mh_body.transform.localPosition.z);
            mh_objHands.transform.localPosition = new Vector3(mh_objHands.transform.localPosition.x, posYHands + animationY.Evaluate(_step), mh_objHands.transform.localPosition.z);

            _step += Time.deltaTime * 2f;

            yield return null;
        }

        mh_head.transform.localPosition = new Vector3(mh_head.transform.localPosition.x, posYHead, -0.1f);
        mh_body.transform.localPosition = new Vector3(mh_body.transform.localPosition.x, posYBody, mh_body.transform.localPosition.z);
        mh_objHands.transform.localPosition = new Vector3(mh_objHands.transform.localPosition.x, posYHands, mh_objHands.transform.localPosition.z);

        // Restarts itself by name, so the bounce repeats until StopCoroutine("walkingAnimation")
        // is called.
        StartCoroutine("walkingAnimation");
    }

    /// <summary>
    /// Grows the bubble from zero to full size over 0.5 s, then resets the renderers on the cake,
    /// cocktail and ice cream objects.
    /// </summary>
    IEnumerator showBubble() {
        Vector3 scaleFrom = new Vector3(0f, 0f, 1f);
        Vector3 scaleTo = new Vector3(1f, 1f, 1f);
        float _step = 0;

        C_Audio.f_PlayFX((int)C_Enums.FX.E_Pop);

        while (_step < 1) {

            mh_bubble.transform.localScale = Vector3.Lerp(scaleFrom, scaleTo, _step);
            _step += Time.deltaTime * 2f;

            yield return null;
        }

        mh_objCake.GetComponent<C_Cake>().f_ResetRenderers();
        mh_objCocktail.GetComponent<C_Cocktail>().f_ResetRenderers();
        mh_objIceCream.GetComponent<C_IceCream>().f_ResetRenderers();
    }

    public void f_GoOut(bool _gameState) {
        object[] parms = new object[] { _gameState };

        StartCoroutine("goOut", parms);
    }

    /// <summary>
    /// parms holds one bool: true means the order succeeded and the client leaves happy, and false
    /// means the order and table are cleared first.
    /// </summary>
    IEnumerator goOut(object[] parms) {
        GameObject _order = null;
        Vector3 startPosition = new Vector3(0f, gameObject.transform.position.y, gameObject.transform.position.z);
        Vector3 endPosition = new Vector3(-2.5f, gameObject.transform.position.y, gameObject.transform.position.z);
        Vector3 maxScale = new Vector3(1f, 1f, 1f);
        Vector3 minscale = new Vector3(0f, 0f, 1f);
        Color alphaZero = new Color(1f, 1f, 1f, 0f);
        Color alphaOne = new Color(1f, 1f, 1f, 1f);
        float _step = 0f;

        if ((bool)parms[(int)C_Enums.ParamsClientGoOUt.STATE]) {
            f_SetEmotion((int)C_Enums.ClientEmotion.E_Happy);

        } else {

            // The plate and tray are picked by the game mode, used as an index into the table
            // arrays.
            SpriteRenderer _plate = mmh_platesTable[(int)me_gameMode].GetComponent<SpriteRenderer>();
            SpriteRenderer _tray = mmh_traysTable[(int)me_gameMode].GetComponent<SpriteRenderer>();

            // The first active order object is used, checking cake, then cocktail, then ice cream.
            // If none of them is active, _order stays null and the scaling below throws.
            if (mh_objCake.activeSelf) {
                _order = mh_objCake;
            } else if (mh_objCocktail.activeSelf) {
                _order = mh_objCocktail;
            } else if (mh_objIceCream.activeSelf) {
                _order = mh_objIceCream;
            }

            while (_step < 1f) {

                _order.transform.localScale = Vector3.Lerp(maxScale, minscale, _step);

                // Shrinks every plate from INDEXSIMPLE through INDEXELABORATED along with the
                // order.
                for (int i = (int)C_Enums.PlatesOrder.INDEXSIMPLE; i <= (int)C_Enums.PlatesOrder.INDEXELABORATED; i++) {
                    mc_TrayPlates.f_GetPlate(i).transform.localScale = Vector3.Lerp(maxScale, minscale, _step);
                }

                _step += Time.deltaTime * 2f;

                yield return null;
            }

            _order.transform.localScale = minscale;
            for (int i = (int)C_Enums.PlatesOrder.INDEXSIMPLE; i <= (int)C_Enums.PlatesOrder.INDEXELABORATED; i++) {
                mc_TrayPlates.f_GetPlate(i).transform.localScale = minscale; 
            }
            _step = 0f;

            while (_step < 1f) {

                _plate.color = Color.Lerp(alphaOne, alphaZero, _step);
                _tray.color = Color.Lerp(alphaOne, alphaZero, _step);


                _step += Time.deltaTime * 2f;

                yield return null;
            }

            _plate.color = alphaZero;
            _tray.color = alphaZero;
            // The walk-out loop below reuses _step. The success path never changes it, and this
            // branch resets it, so both reach the loop with a value of 0.
            _step = 0f;

        }

        yield return new WaitForSeconds(1f);

        // The level is reset for a new client before the walk-out begins.
        mc_GameLevel.f_ResetLevel((int)C_Enums.LevelReset.E_ClientGoIn);
        StartCoroutine("walkingAnimation");
        C_Audio.f_PlayLoop((int)C_Enums.FXLoop.E_Alert);

        while (_step < 1f) {

            gameObject.transform.position = Vector3.Lerp(startPosition, endPosition, _step);

            if ((bool)parms[(int)C_Enums.ParamsClientGoOUt.STATE]) {
                // On success the three order objects are moved each frame to fixed offsets from
                // the hands, so the served item leaves with the client.
                mh_objCake.transform.position = new Vector3(f_GetHandsPosition().x + 0.2f, f_GetHandsPosition().y, f_GetHandsPosition().z);
                mh_objCocktail.transform.position = new Vector3(f_GetHandsPosition().x + 0.2f, f_GetHandsPosition().y + 0.3f, -1f);
                mh_objIceCream.transform.position = new Vector3(f_GetHandsPosition().x + 0.2f, f_GetHandsPosition().y + 0.1f, mh_objHands.transform.position.z);
            }

            _step += Time.deltaTime * 0.275f;

            yield return null;
        }

        

        StopCoroutine("walkingAnimation");
        C_Audio.f_StopLoop();
        if ((bool)parms[(int)C_Enums.ParamsClientGoOUt.STATE]) {
            // When f_IncreaseClientsCompleted returns true, no new client is started here and this
            // client stays off-screen at x -2.5.
            if (!mc_GameLevel.f_IncreaseClientsCompleted()) {

                mc_GameLevel.f_ResetLevel((int)C_Enums.LevelReset.E_ClientQueue);
                f_SetNewClient();
                f_GoIn();
            }
        } else {
            // A failed order always brings in the next client.
            mc_GameLevel.f_ResetLevel((int)C_Enums.LevelReset.E_ClientQueue);
            f_SetNewClient();
            f_GoIn();
        }
    }

    public void f_ClickClient() {
        // Disabling the collider right away stops a second click during the bubble animation.
        mh_collider.enabled = false;
        mc_OrderItem.f_HidePreview();
        StartCoroutine("hideBubble");
        // Only the client in the first queue slot starts the timer.
        if (f_GetNumberByQueue() == (int)C_Enums.ClientNumberByQueue.E_First) {
            mc_Timer.f_StartTimer();
        }
        mc_Helper.f_StopCount();
    }

    IEnumerator hideBubble() {
        Vector3 scaleFrom = new Vector3(1f, 1f, 1f);
        Vector3 scaleTo = new Vector3(0f, 0f, 1f);
        float _step = 0;

        C_Audio.f_PlayFX((int)C_Enums.FX.E_PopOut);

        while (_step < 1) {

            mh_bubble.transform.localScale = Vector3.Lerp(scaleFrom, scaleTo, _step);
            _step += Time.deltaTime * 2f;

            yield return null;
        }

        mh_bubble.transform.localScale = scaleTo;
        // The table is set up only after the bubble has fully shrunk, using the stored order type
        // and level.
        mc_GameLevel.f_SetTable(m_orderType, m_levelNumber);
    }

    public void f_ClearTable() {
        mc_GameLevel.f_ResetLevel((int)C_Enums.LevelReset.E_Order);
    }

    public void f_SetEndTable() {
        int _gameMode = (int)me_gameMode;
        int _typeOrder = -1;
        int _toppingsCount = 0;

        f_SetHasAnimation(true);

        // Uses the same cake, cocktail, ice cream priority as goOut. If no order object is active,
        // the type stays -1 and the topping count stays 0.
        if (mh_objCake.activeSelf) {
            _typeOrder = (int)C_Enums.OrderType.E_Cake;
            _toppingsCount = (int)C_Enums.ToppingsCounter.E_Cake;
        } else if (mh_objCocktail.activeSelf) {
            _typeOrder = (int)C_Enums.OrderType.E_Cocktail;
            _toppingsCount = (int)C_Enums.ToppingsCounter.E_Cocktail;
        } else if (mh_objIceCream.activeSelf) {
            _typeOrder = (int)C_Enums.OrderType.E_IceCream;
            _toppingsCount = (int)C_Enums.ToppingsCounter.E_IceCream;
        }

        // The element order must match the ParamsTableAnimationEnd indices: MODE, then ORDER, then
        // TOPPINGSCOUNT.
        object[] parms = new object[] { _gameMode, _typeOrder, _toppingsCount };

        StartCoroutine("orderTableAnimationEnd", parms);
    }

    /// <summary>
    /// Serving sequence: the tray fades out over 0.5 s, then after a 0.5 s pause the plate and
    /// order slide to world x 0 over 0.5 s. After another 0.5 s, the pulse, fireworks and helper
    /// count start. The sequence then waits for the order item state to clear, pauses 1.5 s, and
    /// fades the plate.
    /// </summary>
    IEnumerator orderTableAnimationEnd(object[] parms) {

        GameObject order = null;
        float _step = 0;
        SpriteRenderer tray = mmh_traysTable[(int)parms[(int)C_Enums.ParamsTableAnimationEnd.MODE]].GetComponent<SpriteRenderer>();
        SpriteRenderer plate = mmh_platesTable[(int)parms[(int)C_Enums.ParamsTableAnimationEnd.MODE]].GetComponent<SpriteRenderer>();
        Vector3 startPosOrder = Vector3.zero;

        if ((int)parms[(int)C_Enums.ParamsTableAnimationEnd.ORDER] == (int)C_Enums.OrderType.E_Cake) {

            order = mh_objCake;
            startPosOrder = mh_objCake.transform.position;

        } else if ((int)parms[(int)C_Enums.ParamsTableAnimationEnd.ORDER] == (int)C_Enums.OrderType.E_Cocktail) {

            order = mh_objCocktail;
            startPosOrder = mh_objCocktail.transform.position;


        } else if ((int)parms[(int)C_Enums.ParamsTableAnimationEnd.ORDER] == (int)C_Enums.OrderType.E_IceCream) {

            order = mh_objIceCream;
            startPosOrder = mh_objIceCream.transform.position;

        }

        // Only x changes, so the order slides horizontally to the center and keeps its height and
        // depth.
        Vector3 endPosOrder = new Vector3(0f, startPosOrder.y, startPosOrder.z);

        Vector3 startPosPlate = plate.transform.position;
        Vector3 endPosPlate = new Vector3(0f, startPosPlate.y, startPosPlate.z);

        Color alphaZero = new Color(1f, 1f, 1f, 0f);
        Color alphaOne = new Color(1f, 1f, 1f, 1f);


        while (_step < 1f) {

            tray.color = Color.Lerp(alphaOne, alphaZero, _step);
            _step += Time.deltaTime * 2f;

            yield return null;
        }
        tray.color = alphaZero;
        _step = 0f;

        yield return new WaitForSeconds(0.5f);

        C_Audio.f_PlayFX((int)C_Enums.FX.E_Woosh);

        while (_step < 1f) {

            plate.transform.position = Vector3.Lerp(startPosPlate, endPosPlate, _step);
            order.transform.position = Vector3.Lerp(startPosOrder, endPosOrder, _step);

            _step += Time.deltaTime * 2f;

            yield return null;
        }

        plate.transform.position = endPosPlate;
        order.transform.position = endPosOrder;
        yield return new WaitForSeconds(0.5f);

        StartCoroutine("scaleAnimation", parms);
        mc_Helper.f_StartCount((int)parms[(int)C_Enums.ParamsTableAnimationEnd.ORDER], (int)parms[(int)C_Enums.ParamsTableAnimationEnd.TOPPINGSCOUNT]);

        // Waits for as long as C_OrderItem.f_GetState returns true, checking once per frame.
        yield return new WaitWhile(C_OrderItem.f_GetState);

        yield return new WaitForSeconds(1.5f);
        _step = 0f;

        while (_step < 1f) {

            plate.color = Color.Lerp(alphaOne, alphaZero, _step);
            _step += Time.deltaTime * 2f;

            yield return null;
        }

        plate.color = alphaZero;
        // Puts the plate back at its starting position after it becomes invisible, so the slide is
        // not seen in reverse.
        plate.transform.position = startPosPlate;
    }

    /// <summary>
    /// Pulses the order from scale 1 to 1.25 and back at a rate of 10 per second, about 0.1 s each
    /// way, while fireworkAnimation runs alongside.
    /// </summary>
    IEnumerator scaleAnimation(object[] parms) {

        GameObject order = null;
        float _step = 0;

        if ((int)parms[(int)C_Enums.ParamsTableAnimationEnd.ORDER] == (int)C_Enums.OrderType.E_Cake) {
            order = mh_objCake;
        } else if ((int)parms[(int)C_Enums.ParamsTableAnimationEnd.ORDER] == (int)C_Enums.OrderType.E_Cocktail) {
            order = mh_objCocktail;
        } else if ((int)parms[(int)C_Enums.ParamsTableAnimationEnd.ORDER] == (int)C_Enums.OrderType.E_IceCream) {
            order = mh_objIceCream;
        }

        Vector3 startScale = new Vector3(1f, 1f, 1f);
        Vector3 endScale = new Vector3(1.25f, 1.25f, 1f);

        StartCoroutine("fireworkAnimation");

        while (_step < 1) {

            order.transform.localScale = Vector3.Lerp(startScale, endScale, _step);
            _step += Time.deltaTime * 10f;

            yield return null;
        }

        order.transform.localScale = endScale;
        _step = 0;

        while (_step < 1) {

            order.transform.localScale = Vector3.Lerp(endScale, startScale, _step);
            _step += Time.deltaTime * 10f;
            yield return null;

        }

        order.transform.localScale = startScale;

    }

    IEnumerator fireworkAnimation() {

        // Spawns 15 firework instances under mh_objFirework. Each wait lasts at least one frame,
        // so on slow frames the real spacing is longer than 0.015 s.
        for (int i = 0; i < 15; i++) {
            Instantiate(m_fireworkPrefab, mh_objFirework.transform);

            yield return new WaitForSeconds(0.015f);
        }

        yield return new WaitForSeconds(1f);

        // Clearing the flag here, about a second after the last spawn, ends the busy period that
        // f_SetEndTable started.
        f_ResetHasAnimation();
    }

    public void f_SetStartTable() {
        int _gameMode = (int)me_gameMode;
        int _typeOrder = -1;

        if (mh_objCake.activeSelf) {
            _typeOrder = (int)C_Enums.OrderType.E_Cake;
        } else if (mh_objCocktail.activeSelf) {
            _typeOrder = (int)C_Enums.OrderType.E_Cocktail;
        } else if (mh_objIceCream.activeSelf) {
            _typeOrder = (int)C_Enums.OrderType.E_IceCream;
        }

        // The element order must match the ParamsTableAnimationStart indices: MODE, then ORDER.
        object[] parms = new object[] { _gameMode, _typeOrder };

        StartCoroutine("orderTableAnimationStart", parms);
    }

    IEnumerator orderTableAnimationStart(object[] parms) {

        GameObject order = null;
        float _step = 0;
        Vector3 platePositionNull = new Vector3(-0.6f, -0.475f, -3.1f);
        SpriteRenderer tray = mmh_traysTable[(int)parms[(int)C_Enums.ParamsTableAnimationStart.MODE]].GetComponent<SpriteRenderer>();
        SpriteRenderer plate = mmh_platesTable[(int)parms[(int)C_Enums.ParamsTableAnimationStart.MODE]].GetComponent<SpriteRenderer>();

        // Snaps the plate back to a fixed local position, which undoes the centering slide from
        // the previous orderTableAnimationEnd.
        plate.transform.localPosition = platePositionNull;

        if ((int)parms[(int)C_Enums.ParamsTableAnimationStart.ORDER] == (int)C_Enums.OrderType.E_Cake) {
            order = mh_objCake;
        } else if ((int)parms[(int)C_Enums.ParamsTableAnimationStart.ORDER] == (int)C_Enums.OrderType.E_Cocktail) {
            order = mh_objCocktail;
        } else if ((int)parms[(int)C_Enums.ParamsTableAnimationStart.ORDER] == (int)C_Enums.OrderType.E_IceCream) {
            order = mh_objIceCream;
        }

        Color alphaZero = new Color(1f, 1f, 1f, 0f);
        Color alphaOne = new Color(1f, 1f, 1f, 1f);

        // Fades the tray and plate in together from transparent to opaque over 0.5 s.
        while (_step < 1f) {

            tray.color = Color.Lerp(alphaZero, alphaOne, _step);
            plate.color = Color.Lerp(alphaZero, alphaOne, _step);
            _step += Time.deltaTime * 2f;

            yield return null;
        }

        tray.color = alphaOne;
        plate.color = alphaOne;
        _step = 0f;

    }

    public Vector3 f_GetBubblePosition() {
        return mh_objBubbleCenter.transform.position;
    }

    public Vector3 f_GetClientPosition() {
        return mh_objClientCenter.transform.position;
    }
}
