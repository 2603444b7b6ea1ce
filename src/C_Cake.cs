using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Cake : MonoBehaviour
{
    static Sprite[] mm_toppings_0 = new Sprite[5];
    static Sprite[] mm_toppings_1 = new Sprite[5];
    static Sprite[] mm_toppings_2 = new Sprite[5];
    static Sprite[] mm_toppings_3 = new Sprite[5];
    static Sprite[] mm_toppings_4 = new Sprite[5];
    /// <summary>
    /// Keys 0..4 are topping types; each value holds five sprite variants, so steps 4 and 5 pick a
    /// variant with Random.Range(0, 5), whose upper bound is exclusive.
    /// </summary>
    static Dictionary<int, Sprite[]> md_cakeToppings = new Dictionary<int, Sprite[]>();

    [SerializeField] AnimationCurve mh_animCurv;

    #region SPRITES
    [SerializeField] Sprite[] mm_cup_back;
    [SerializeField] Sprite[] mm_cup_front;
    [SerializeField] Sprite[] mm_bases;
    [SerializeField] Sprite[] mm_creams;
    [SerializeField] Sprite[] mm_decorations;
    [SerializeField] Sprite[] mm_creamBags;
    [SerializeField] Sprite[] mm_toppingsPlates;
    [SerializeField] Sprite[] mm_decorationsPlates;
    [SerializeField] Sprite[] mm_decorationsRecipe;
    #endregion

    #region RENDERERS
    [SerializeField] SpriteRenderer mh_cupBack;
    [SerializeField] SpriteRenderer mh_cupFront;
    [SerializeField] SpriteRenderer mh_base;
    [SerializeField] SpriteRenderer mh_cream;
    [SerializeField] SpriteRenderer mh_decoration;
    [SerializeField] SpriteRenderer[] mmh_topping;
    [SerializeField] SpriteRenderer mh_objFilling;
    [SerializeField] SpriteRenderer mh_emptyPlate;
    #endregion

    [SerializeField] C_OrderItem mc_OrderItem;
    [SerializeField] C_Client mc_Client;
    [SerializeField] C_GameLevel mc_GameLevel;
    [SerializeField] C_Timer mc_Timer;
    [SerializeField] C_NullStateObjects mc_nullStateObjects;
    [SerializeField] Vector3 m_nullPosition;
    [SerializeField] C_TrayPlates mc_TrayPlates;
    [SerializeField] GameObject mh_objOrder_cake;
    [SerializeField] C_Helper mc_Helper;
    [SerializeField] GameObject mh_objCakeCenter;

    // Initialize static resources used by this class
    public static void f_Init()
    {
        // Load sprites
        for (int _i = 0; _i < mm_toppings_0.Length; _i++)
        {
            // Every array has length 5, so one loop bound serves all five folders. A missing file
            // makes Resources.Load return null and leaves that variant blank.
            mm_toppings_0[_i] = Resources.Load<Sprite>("Room/Toppings/ball_" + _i);
            mm_toppings_1[_i] = Resources.Load<Sprite>("Room/Toppings/choke_" + _i);
            mm_toppings_2[_i] = Resources.Load<Sprite>("Room/Toppings/heart_" + _i);
            mm_toppings_3[_i] = Resources.Load<Sprite>("Room/Toppings/mms_" + _i);
            mm_toppings_4[_i] = Resources.Load<Sprite>("Room/Toppings/star_" + _i);
        }
        // Dictionary.Add throws on a duplicate key, so f_Init must run only once per session; a
        // second call fails at this line.
        md_cakeToppings.Add(0, mm_toppings_0);
        md_cakeToppings.Add(1, mm_toppings_1);
        md_cakeToppings.Add(2, mm_toppings_2);
        md_cakeToppings.Add(3, mm_toppings_3);
        md_cakeToppings.Add(4, mm_toppings_4);
        // The dictionary still holds the arrays, so clearing these fields frees nothing; it only
        // stops later use of the loose fields. Any loop over them after this would throw.
        mm_toppings_0 = null;
        mm_toppings_1 = null;
        mm_toppings_2 = null;
        mm_toppings_3 = null;
        mm_toppings_4 = null;
    }

    // Returns the sprite renderers or array of sprite renderers based on the given index
    public object f_GetRenderers(int _index)
    {
        // Return the corresponding renderer for each index
        if (_index == 0)
        {
            return mh_cupBack;
        }

        if (_index == 1)
        {
            return mh_cupFront;
        }

        if (_index == 2)
        {
            return mh_base;
        }

        if (_index == 3)
        {
            return mh_cream;
        }

        if (_index == 4)
        {
            // Index 4 returns the whole topping array rather than one renderer, so callers must
            // cast by index.
            return mmh_topping;
        }

        if (_index == 5)
        {
            return mh_decoration;
        }

        return null;
    }

    // Sets up the cake preview based on the provided dictionary
    public void f_SetCakePreview(Dictionary<int, object> _dict)
    {
        // Set the sprites for each cake component
        mh_cupBack.sprite = mm_cup_back[(int)_dict[0]];
        mh_cupFront.sprite = mm_cup_front[(int)_dict[0]];
        mh_base.sprite = mm_bases[(int)_dict[1]];
        mh_cream.sprite = mm_creams[(int)_dict[2]];

        // Set topping sprites
        for (int i = 0; i < mmh_topping.Length; i++)
        {
            // Key 3 must hold a List<Toppings> with at least as many entries as there are topping
            // renderers, or the indexer throws; m_idType picks the set and m_idTopping the variant
            // (0..4).
            mmh_topping[i].sprite = md_cakeToppings[((List<Toppings>)_dict[3])[i].m_idType][((List<Toppings>)_dict[3])[i].m_idTopping];
        }

        mh_decoration.sprite = mm_decorations[(int)_dict[4]];

        // Start the cake preview process
        mc_Helper.f_StartCount((int)C_Enums.OrderType.E_Cake, -1);
    }

    // Sets the cake based on the provided level, step, and element type
    public void f_SetCakeTable(int _levelNumber, int _step, int _elementType)
    {
        // Set the cake component sprites based on the step and element type
        switch (_step)
        {
            case 1:
                // Set the sprite for the cup components
                mh_cupBack.sprite = mm_cup_back[_elementType];
                mh_cupFront.sprite = mm_cup_front[_elementType];
                f_SetObj(0);
                break;

            case 2:
                // Set the sprite for the cake base component
                mh_base.sprite = mm_bases[_elementType];
                f_SetObj(1);
                break;

            case 3:
                // Set the sprite for the cake cream component
                mh_cream.sprite = mm_creams[_elementType];
                f_SetCream(_elementType);
                break;

            case 4:
                // Set the sprites for alternate topping components
                for (int i = 0; i < mmh_topping.Length; i += 2)
                {
                    // Step 4 fills the even renderers and step 5 the odd ones, so two topping
                    // passes share the array without overwriting each other.
                    mmh_topping[i].sprite = md_cakeToppings[_elementType][Random.Range(0, 5)];
                }
                f_SetTopping(_levelNumber, _step, _elementType);
                break;

            case 5:
                // Set the sprites for alternate topping components
                for (int i = 1; i < mmh_topping.Length; i += 2)
                {
                    mmh_topping[i].sprite = md_cakeToppings[_elementType][Random.Range(0, 5)];
                }
                f_SetTopping(_levelNumber, _step, _elementType);
                break;

            case 6:
                // Set the sprite for the cake decoration component
                mh_decoration.sprite = mm_decorations[_elementType];
                f_SetDecoration();

                // Clear the client's table and turn off plates
                mc_Client.f_ClearTable();
                mc_TrayPlates.f_TurnOffPlates();

                // Set the client's end table and check if all clients have completed
                mc_Client.f_SetEndTable();
                if (mc_GameLevel.f_CheckClientsCompleted())
                {
                    mc_Timer.f_StopTimer();
                }

                break;
        }

        // Runs for every step, including 6, so the tray refreshes after each layer.
        f_Waiting(_levelNumber, _step);
    }

    // Wait for cake
    public void f_Waiting(int _levelNumber, int _step)
    {
        object[] _parms = new object[] { _levelNumber, _step };
        // Starting a coroutine by name needs a single argument, so level and step travel boxed in
        // one object array and are unboxed in the same order.
        StartCoroutine("waitForCake", _parms);
    }

    IEnumerator waitForCake(object[] parms)
    {
        C_GameLevel.f_SetTrayFillingState(true);

        // Two seconds covers the layer animations (0.5 s delay plus about 0.5 to 1 s of motion
        // plus fades) before the tray plates are rebuilt.
        yield return new WaitForSeconds(2f);

        // Set the plates for the tray
        mc_TrayPlates.f_SetPlates((int)C_Enums.OrderType.E_Cake, (int)parms[0], (int)parms[1]);
    }

    public void f_ResetCake()
    {
        Vector3 _normalScale = new Vector3(1f, 1f, 1f);

        mh_cupBack.sprite = null;
        mh_cupFront.sprite = null;
        mh_base.sprite = null;
        mh_cream.sprite = null;

        // Reset sprites for topping components
        for (int i = 0; i < mmh_topping.Length; i++)
        {
            mmh_topping[i].sprite = null;
        }

        mh_decoration.sprite = null;

        f_ResetFilling();

        // Restores scale 1 in case an earlier effect shrank or grew the whole cake.
        if (this.gameObject.transform.localScale != _normalScale)
        {
            this.gameObject.transform.localScale = _normalScale;
        }
    }

    // Reset the sprite renderers to their default values
    public void f_ResetRenderers()
    {
        // Store the cake renderers in a null state
        // Replaces the live renderer references with the ones f_GetCake returns; the dictionary
        // indices match f_GetRenderers (0 cup back ... 5 decoration).
        Dictionary<int, object> mmh_stateCake = mc_nullStateObjects.f_GetCake();

        // Reset the sprite renderers
        mh_cupBack = (SpriteRenderer)mmh_stateCake[0];
        mh_cupFront = (SpriteRenderer)mmh_stateCake[1];
        mh_base = (SpriteRenderer)mmh_stateCake[2];
        mh_cream = (SpriteRenderer)mmh_stateCake[3];
        mmh_topping = (SpriteRenderer[])mmh_stateCake[4];
        mh_decoration = (SpriteRenderer)mmh_stateCake[5];
    }

    // Reset the filling sprite renderers to their default values
    public void f_ResetFilling()
    {
        // Every animation sets the filling state to true at its start and calls this at its end,
        // so the flag stays true while any layer is still animating.
        C_GameLevel.f_SetOrderFillingState(false);

        // Alpha goes back to 1 because the fades in toppingAnimation and creamAnimation leave it
        // at 0.
        mh_objFilling.color = new Color(mh_objFilling.color.r, mh_objFilling.color.g, mh_objFilling.color.b, 1f);
        mh_objFilling.sprite = null;
        mh_objFilling.transform.localPosition = Vector3.zero;
        mh_emptyPlate.sprite = null;
        mh_emptyPlate.color = new Color(mh_emptyPlate.color.r, mh_emptyPlate.color.g, mh_emptyPlate.color.b, 1f);
        mh_emptyPlate.transform.localScale = Vector3.one;
    }

    // Set the topping animation based on the provided parameters
    public void f_SetTopping(int _levelNumber, int _step, int _elementType)
    {
        // The step decides which half of the renderers animate: 4 uses even indices, 5 odd ones.
        C_GameLevel.f_SetOrderFillingState(true);
        object[] _parms = new object[] { _levelNumber, _step, _elementType };
        StartCoroutine("toppingAnimation", _parms);
    }

    IEnumerator toppingAnimation(object[] parms)
    {
        // Set up the starting and ending positions for the toppings
        Vector3[] _startPos = new Vector3[mmh_topping.Length];
        Vector3[] _endPos = new Vector3[mmh_topping.Length];
        int _firstItem = 0;
        int _stepItem = 1;
        float _step = 0f;

        // Set up the starting and ending scale values for the plates
        Vector3 _startScalePlate = Vector3.one;
        // The plate grows 12.5% taller while toppings pour in, then shrinks back while it fades.
        Vector3 _endScalePlate = new Vector3(_startScalePlate.x, _startScalePlate.y + 0.125f, _startScalePlate.z);
        Vector3 _startScaleToppings = Vector3.zero;
        Vector3 _endScaleToppings = Vector3.one;

        // Calculate the starting and ending positions for each topping
        for (int i = 0; i < mmh_topping.Length; i++)
        {
            _endPos[i] = mmh_topping[i].transform.localPosition;
            // Toppings start near (-0.4, 0.85) with small jitter, up to ±0.075 on x and ±0.05 on
            // y, and fly to their laid-out positions; z is kept so draw order holds.
            _startPos[i] = new Vector3(-0.4f + Random.Range(-0.075f, 0.075f), 0.85f + Random.Range(-0.05f, 0.05f), _endPos[i].z);
        }

        // Set the sprites for the plates based on the provided parameters
        if ((int)parms[1] == 4)
        {
            _firstItem = 0;
            mh_emptyPlate.sprite = mm_toppingsPlates[(int)parms[2]];
        }
        else if ((int)parms[1] == 5)
        {
            _firstItem = 1;
            mh_emptyPlate.sprite = mm_toppingsPlates[(int)parms[2]];
        }

        // Two is the stride for either step; the 1 set earlier is never used in the loops.
        _stepItem = 2;

        // Set the starting positions and scales for the toppings
        for (int i = _firstItem; i < mmh_topping.Length; i += _stepItem)
        {
            mmh_topping[i].transform.localPosition = _startPos[i];
            mmh_topping[i].transform.localScale = _startScaleToppings;
        }

        yield return new WaitForSeconds(0.5f);

        // Animate the movement and scaling of the toppings
        while (_step < 1f)
        {
            for (int i = _firstItem; i < mmh_topping.Length; i += _stepItem)
            {
                mmh_topping[i].transform.localPosition = Vector3.Lerp(_startPos[i], _endPos[i], _step);
                mmh_topping[i].transform.localScale = Vector3.Lerp(_startScaleToppings, _endScaleToppings, _step);
            }

            // Animate the scaling of the plates
            mh_emptyPlate.transform.localScale = Vector3.Lerp(_startScalePlate, _endScalePlate, _step);

            // Doubling deltaTime makes each tween last about 0.5 s; at 60 fps _step climbs by
            // about 0.033 per frame.
            _step += Time.deltaTime * 2f;
            yield return null;
        }

        // Set the final positions and scales for the toppings
        for (int i = _firstItem; i < mmh_topping.Length; i += _stepItem)
        {
            mmh_topping[i].transform.localPosition = _endPos[i];
            mmh_topping[i].transform.localScale = _endScaleToppings;
        }

        // Set the final scale for the plates
        mh_emptyPlate.transform.localScale = _endScalePlate;

        // Play a sound effect
        C_Audio.f_PlayFX(9);

        _step = 0f;

        yield return new WaitForSeconds(0.5f);

        // Animate the fading out of the plates
        while (_step < 1f)
        {
            mh_emptyPlate.transform.localScale = Vector3.Lerp(_endScalePlate, _startScalePlate, _step);
            mh_emptyPlate.color = new Color(1f, 1f, 1f, 1f - _step);

            _step += Time.deltaTime * 2f;
            yield return null;
        }

        mh_emptyPlate.transform.localScale = _startScalePlate;
        mh_emptyPlate.color = new Color(1f, 1f, 1f, 0f);
        f_ResetFilling();

        yield return null;
    }

    // Set the object animation based on the provided object type
    public void f_SetObj(int _type)
    {
        C_GameLevel.f_SetOrderFillingState(true);
        object[] _parms = new object[] { _type };
        StartCoroutine("objAnimation", _parms);
    }

    IEnumerator objAnimation(object[] parms)
    {
        // Both variables are reassigned before use in each branch. A type other than 0 or 1 skips
        // straight to the sound and reset.
        SpriteRenderer _sprite1 = new SpriteRenderer();
        SpriteRenderer _sprite2 = new SpriteRenderer();

        float _step = 0f;

        if ((int)parms[0] == 0)
        {
            // Set the sprite renderers for the cup animation
            _sprite1 = mh_cupBack;
            _sprite2 = mh_cupFront;
            Vector3 _endPosition1 = _sprite1.transform.localPosition;
            // The cup drops 0.1 units into place; back and front move together so the two halves
            // stay aligned.
            Vector3 _startPosition1 = new Vector3(_sprite1.transform.localPosition.x, _sprite1.transform.localPosition.y + 0.1f, _sprite1.transform.localPosition.z);
            Vector3 _endPosition2 = _sprite2.transform.localPosition;
            Vector3 _startPosition2 = new Vector3(_sprite2.transform.localPosition.x, _sprite2.transform.localPosition.y + 0.1f, _sprite2.transform.localPosition.z);

            // Set the initial positions for the sprite renderers
            _sprite1.transform.localPosition = _startPosition1;
            _sprite2.transform.localPosition = _startPosition2;

            yield return new WaitForSeconds(0.5f);

            // Animate the movement of the sprite renderers
            while (_step < 1f)
            {
                _sprite1.transform.localPosition = Vector3.Lerp(_startPosition1, _endPosition1, _step);
                _sprite2.transform.localPosition = Vector3.Lerp(_startPosition2, _endPosition2, _step);

                _step += Time.deltaTime * 2f;
                yield return null;
            }

            // Set the final positions for the sprite renderers
            _sprite1.transform.localPosition = _endPosition1;
            _sprite2.transform.localPosition = _endPosition2;
        }
        else if ((int)parms[0] == 1)
        {
            // Set the sprite renderers for the base animation
            _sprite1 = mh_base;

            Vector3 _endPosition1 = _sprite1.transform.localPosition;
            Vector3 _startPosition1 = new Vector3(_sprite1.transform.localPosition.x, _sprite1.transform.localPosition.y + 0.1f, _sprite1.transform.localPosition.z);

            // Set the initial positions for the sprite renderers
            _sprite1.transform.localPosition = _startPosition1;

            yield return new WaitForSeconds(0.5f);

            // Animate the movement of the sprite renderers
            while (_step < 1f)
            {
                _sprite1.transform.localPosition = Vector3.Lerp(_startPosition1, _endPosition1, _step);

                _step += Time.deltaTime * 2f;
                yield return null;
            }

            // Set the final positions for the sprite renderers
            _sprite1.transform.localPosition = _endPosition1;
        }

        C_Audio.f_PlayFX(9);
        f_ResetFilling();
    }

    // Set the decoration animation
    public void f_SetDecoration()
    {
        C_GameLevel.f_SetOrderFillingState(true);
        StartCoroutine("decorAnimation");
    }

    IEnumerator decorAnimation()
    {
        float _step = 0f;
        Vector3 _endPosition1 = mh_decoration.transform.localPosition;
        Vector3 _startPosition1 = new Vector3(mh_decoration.transform.localPosition.x, mh_decoration.transform.localPosition.y + 0.1f, mh_decoration.transform.localPosition.z);

        // Set the initial position for the decoration
        mh_decoration.transform.localPosition = _startPosition1;

        yield return new WaitForSeconds(0.5f);

        // Animate the movement of the decoration
        while (_step < 1f)
        {
            mh_decoration.transform.localPosition = Vector3.Lerp(_startPosition1, _endPosition1, _step);

            _step += Time.deltaTime * 2f;
            yield return null;
        }

        // Set the final position for the decoration
        mh_decoration.transform.localPosition = _endPosition1;
        C_Audio.f_PlayFX(9);
        f_ResetFilling();

        // C_OrderItem is re-enabled only after the decoration settles and half a second passes, so
        // the next order cannot start while this one animates.
        yield return new WaitForSeconds(0.5f);
        C_OrderItem.f_SetState(true);
    }

    public void f_SetCream(int _elementType)
    {
        C_GameLevel.f_SetOrderFillingState(true);
        object[] _parms = new object[] { _elementType };
        StartCoroutine("creamAnimation", _parms);
    }

    // Animation for the cream part of the cake
    IEnumerator creamAnimation(object[] parms)
    {
        float _step = 0f;
        Vector3 _scaleFrom = new Vector3(0f, 0f, 1);
        Vector3 _scaleTo = new Vector3(1, 1, 1);

        Vector3 _startPosition = mh_objFilling.transform.localPosition;
        Vector3 _endPosition = new Vector3(_startPosition.x, _startPosition.y + 0.3f, _startPosition.z);

        // Set the sprite for the cream bag
        mh_objFilling.sprite = mm_creamBags[(int)parms[0]];
        mh_objFilling.transform.localPosition = _startPosition;
        // Cream grows from zero in x and y, with z kept at 1, while the bag moves along.
        mh_cream.transform.localScale = _scaleFrom;

        yield return new WaitForSeconds(0.5f);
        C_Audio.f_PlayFX(17);

        // Animate the cream bag movement and cream scale
        while (_step < 1f)
        {
            mh_cream.transform.localScale = Vector3.Lerp(_scaleFrom, _scaleTo, _step);
            // x follows the animation curve while y rises to 0.3. The base position read above is
            // not used here, so the bag path is absolute within its parent.
            mh_objFilling.transform.localPosition = new Vector3(mh_animCurv.Evaluate(_step), 0.3f * _step, mh_objFilling.transform.localPosition.z);
            // Without the factor of 2, the cream tween takes about one second, twice as long as
            // the other layers.
            _step += Time.deltaTime;
            yield return null;
        }

        mh_cream.transform.localScale = _scaleTo;
        mh_objFilling.transform.localPosition = new Vector3(mh_animCurv.Evaluate(1f), 0.3f, mh_objFilling.transform.localPosition.z);
        _step = 0f;
        Color _color = new Color(1f, 1f, 1f, 1f);

        yield return new WaitForSeconds(0.5f);

        // Fade out the cream bag sprite
        while (_step < 1f)
        {
            // The colour is forced to white with fading alpha, which drops any tint the bag sprite
            // had.
            mh_objFilling.color = new Color(_color.r, _color.g, _color.b, _color.a - _step);

            _step += Time.deltaTime * 2f;
            yield return null;
        }

        mh_objFilling.color = new Color(1f, 1f, 1f, 0f);
        f_ResetFilling();
    }

    public void f_FollowPoint()
    {
        // z is fixed at -4.5 so the dragged cake stays in front of the scene; the mouse point
        // gives only x and y.
        this.gameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, -4.5f);
    }

    public void f_LandToClient()
    {
        C_GameLevel.f_SetOrderFillingState(true);
        StartCoroutine("landingAnimation");
    }

    // Animation for landing the cake on the client's hands
    IEnumerator landingAnimation()
    {
        float _step = 0f;

        // The cake lands 0.2 to the right of the hands and falls 0.25 from above.
        Vector3 _endPos = new Vector3(mc_Client.f_GetHandsPosition().x + 0.2f, mc_Client.f_GetHandsPosition().y, mc_Client.f_GetHandsPosition().z);
        Vector3 _startPos = new Vector3(_endPos.x, _endPos.y + 0.25f, _endPos.z);

        this.gameObject.transform.position = _startPos;

        yield return new WaitForSeconds(0.5f);

        // Animate the movement of the cake towards the client's hands
        while (_step < 1f)
        {
            this.gameObject.transform.position = Vector3.Lerp(_startPos, _endPos, _step);

            _step += Time.deltaTime * 2;
            yield return null;
        }

        this.gameObject.transform.position = _endPos;
        f_ResetFilling();
        // The client leaves only after the cake has settled on its hands and the filling state is
        // cleared.
        mc_Client.f_GoOut(true);
    }

    // Returns the position of the cake center object
    public Vector3 f_GetCakePosition()
    {
        return mh_objCakeCenter.transform.position;
    }
}
