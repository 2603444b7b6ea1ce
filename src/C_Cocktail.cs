/*
 * Drives the cocktail station: a step number from 1 to 6 picks which part of the drink is built,
 * and each part is shown by a coroutine that animates sprites and plays sounds. Most animations
 * set the level's order-filling flag when they start and clear it through f_ResetFilling when they
 * end, so that flag in C_GameLevel tracks whether an animation is running. The steps chain
 * together: the cup animation brings in the blender, filling the blender lights the color buttons,
 * and pouring into the cup sends the blender away. After every step, a two-second delay passes the
 * level and step to the tray plates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Cocktail : MonoBehaviour
{
    /// <summary>
    /// Blender that slides in after the cup lands and slides out after pouring; its collider is off
    /// while the cup fills and comes back on once the blender has settled again.
    /// </summary>
    [SerializeField] private GameObject mh_objBlender;
    [SerializeField] private Sprite m_cupFront;
    [SerializeField] private Sprite m_cupBack;
    /// <summary>
    /// Indexed by the element type at step 1 and by key 0 of the preview dictionary.
    /// </summary>
    [SerializeField] private Sprite[] mm_cupSticker;
    [SerializeField] private Sprite[] mm_tubes;
    [SerializeField] private Sprite[] mm_decorations;
    [SerializeField] private Sprite[] mm_fruits;
    [SerializeField] private SpriteRenderer mh_cupFront;
    [SerializeField] private SpriteRenderer mh_cupBack;
    [SerializeField] private SpriteRenderer mh_cupSticker;
    [SerializeField] private SpriteRenderer mh_tube;
    [SerializeField] private SpriteRenderer mh_decoration;
    [SerializeField] private SpriteRenderer mh_fruit;
    /// <summary>
    /// Stream of juice poured from the blender into the cup; fillCup grows it, animates it and
    /// shrinks it.
    /// </summary>
    [SerializeField] private SpriteRenderer mh_objJuice;
    [SerializeField] private SpriteRenderer mh_butColor_0;
    [SerializeField] private SpriteRenderer mh_butColor_1;
    [SerializeField] private Sprite[] mm_tubesRecipe;
    [SerializeField] private Sprite[] mm_cupsRecipe;
    [SerializeField] private Sprite[] mm_baseFruit;
    [SerializeField] private Sprite[] mm_basesPlates;
    [SerializeField] private Sprite[] mm_fruitsPlates;
    [SerializeField] private Sprite[] mm_baseRecipe;
    [SerializeField] private Sprite[] mm_fruitsRecipe;
    /// <summary>
    /// Needs at least three frames: fillCup starts on index 0 and settles on index 1, and
    /// lineAnimation cycles through 1, 2, 0.
    /// </summary>
    [SerializeField] private Sprite[] mm_juice;
    [SerializeField] private GameObject mh_objCup;
    /// <summary>
    /// Layers of drink inside the cup, grown one at a time in index order by fillCup; it must hold
    /// at least one renderer, and mm_juiceParts at least as many sprites.
    /// </summary>
    [SerializeField] private SpriteRenderer[] mmh_objJuiceParts;
    [SerializeField] private Sprite[] mm_juiceParts;
    [SerializeField] private GameObject mh_objJuicerCenter;
    [SerializeField] private C_OrderItem mc_OrderItem;
    [SerializeField] private C_Client mc_Client;
    [SerializeField] private C_GameLevel mc_GameLevel;
    [SerializeField] private C_NullStateObjects mc_nullStateObjects;
    [SerializeField] private C_Timer mc_Timer;
    [SerializeField] private SpriteRenderer mh_emptyPlate;
    /// <summary>
    /// Five base tints shared by every instance and filled by f_Init, so a color index must lie in
    /// 0 to 4.
    /// </summary>
    [SerializeField] private static Color[] mm_basesColors = new Color[5];
    [SerializeField] private C_TrayPlates mc_TrayPlates;
    [SerializeField] private GameObject mh_objOrder_cocktail;
    [SerializeField] private SpriteRenderer mh_objFruitJiucer;
    [SerializeField] private C_Helper mc_Helper;
    [SerializeField] private GameObject mh_objCocktailCenter;
    /// <summary>
    /// Base color chosen at step 2, or -1 after a reset.
    /// </summary>
    private int m_currentColor;
    /// <summary>
    /// Must run before any tinting; until then every entry is the default Color, which is fully
    /// transparent.
    /// </summary>
    public static void f_Init()
    {
        mm_basesColors[0] = new Color(0.8f, 0.75f, 0f);
        mm_basesColors[1] = new Color(0.8f, 0f, 0f);
        mm_basesColors[2] = new Color(0f, 0.8f, 0f);
        mm_basesColors[3] = new Color(1f, 0.75f, 0f);
        mm_basesColors[4] = new Color(0.57f, 0f, 1f);
    }
    /// <summary>
    /// Snapshot of the parts the cocktail moves or swaps, keyed 0 to 5 in the same layout that
    /// f_ResetRenderers reads back. Keys 0 and 5 give boxed copies of local positions, keys 1 to 4
    /// give the renderers, and any other index gives null.
    /// </summary>
    public object f_GetRenderers(int _index)
    {
        switch (_index)
        {
            case 0:
                {
                    return mh_objCup.transform.localPosition;
                }
            case 1:
                {
                    return mmh_objJuiceParts;
                }
            case 2:
                {
                    return mh_tube;
                }
            case 3:
                {
                    return mh_decoration;
                }
            case 4:
                {
                    return mh_fruit;
                }
            case 5:
                {
                    return mh_objBlender.transform.localPosition;
                }
            default:
                {
                    return null;
                }
        }
    }
    public void f_SetCurrentColor(int _elementType)
    {
        m_currentColor = _elementType;
    }
    public int f_GetCurrentColor()
    {
        return m_currentColor;
    }
    /// <summary>
    /// -1 lies outside the 0 to 4 tint range and marks that no base has been picked yet.
    /// </summary>
    public void f_ResetCurrentColor()
    {
        m_currentColor = -1;
    }
    /// <summary>
    /// Shows a finished drink at once, without animation: key 0 picks the sticker, 1 the tint of
    /// every juice layer, 2 the tube, 3 the decoration and 4 the fruit. Each value must be a boxed
    /// int, and a missing key throws. The blender stays hidden, and the helper count starts for the
    /// cocktail order type.
    /// </summary>
    public void f_SetCocktailPreview(Dictionary<int, object> _dict)
    {
        mh_objBlender.SetActive(false);
        mh_cupBack.sprite = m_cupBack;
        mh_cupFront.sprite = m_cupFront;
        mh_cupSticker.sprite = mm_cupSticker[(int)_dict[0]];
        for (int i = 0; i < mmh_objJuiceParts.Length; i++)
        {
            mmh_objJuiceParts[i].sprite = mm_juiceParts[i];
            mmh_objJuiceParts[i].color = mm_basesColors[(int)_dict[1]];
        }
        mh_tube.sprite = mm_tubes[(int)_dict[2]];
        mh_decoration.sprite = mm_decorations[(int)_dict[3]];
        mh_fruit.sprite = mm_fruits[(int)_dict[4]];
        mc_Helper.f_StartCount((int)C_Enums.OrderType.E_Cocktail, -1);
    }
    /// <summary>
    /// Builds one step of the drink from the chosen element, whose type indexes that step's sprite
    /// array, then schedules the tray update for the same step.
    /// </summary>
    public void f_SetCocktailTable(int _levelNumber, int _step, int _elementType)
    {
        switch (_step)
        {
            // Cup step: the element picks the sticker, and cupAnimation ends by bringing in the
            // blender.
            case 1:
                {
                    mh_cupBack.sprite = m_cupBack;
                    mh_cupFront.sprite = m_cupFront;
                    mh_cupSticker.sprite = mm_cupSticker[_elementType];
                    f_SetCup();
                    break;
                }
            // Blender step: the element picks both the fruit and its plate, and it is kept as the
            // current color so f_MixCocktail can report it.
            case 2:
                {
                    f_FillBlender(_elementType);
                    f_SetCurrentColor(_elementType);
                    break;
                }
            // Pour step: the element is a base index, so it gives the same tint to every layer and
            // to the stream before fillCup animates them; for example, element 2 gives the tint
            // (0, 0.8, 0).
            case 3:
                {
                    for (int i = 0; i < mmh_objJuiceParts.Length; i++)
                    {
                        mmh_objJuiceParts[i].sprite = mm_juiceParts[i];
                        mmh_objJuiceParts[i].color = mm_basesColors[_elementType];
                    }
                    mh_objJuice.color = mm_basesColors[_elementType];
                    f_FillCup(_elementType);
                    break;
                }
            // The tube, decoration and fruit steps swap in the sprite first and then drop it into
            // place with objAnimation types 0, 1 and 2.
            case 4:
                {
                    mh_tube.sprite = mm_tubes[_elementType];
                    f_SetObj(0);
                    break;
                }
            case 5:
                {
                    mh_decoration.sprite = mm_decorations[_elementType];
                    f_SetObj(1);
                    break;
                }
            // Last step: after the fruit, the table is cleared, the plates are turned off and the
            // client's table is ended; the timer stops only when f_CheckClientsCompleted returns
            // true.
            case 6:
                {
                    mh_fruit.sprite = mm_fruits[_elementType];
                    f_SetObj(2);
                    {
                        mc_Client.f_ClearTable();
                        mc_TrayPlates.f_TurnOffPlates();
                        mc_Client.f_SetEndTable();
                        if(mc_GameLevel.f_CheckClientsCompleted())
                        {
                            mc_Timer.f_StopTimer();
                        }
                        break;
                    }
                }
        }
        // Runs for every step, including values that match no case above.
        f_Waiting(_levelNumber, _step);
    }
    public void f_Waiting(int _levelNumber, int _step)
    {
        object[] parms = new object[] { _levelNumber, _step };
        StartCoroutine("waitForCocktail", parms);
    }
    /// <summary>
    /// Marks the tray as filling at once and, two seconds later, asks the tray plates to show the
    /// cocktail plates for this level and step; the arguments arrive boxed in parms, with the level
    /// first.
    /// </summary>
    IEnumerator waitForCocktail(object[] parms)
    {
        C_GameLevel.f_SetTrayFillingState(true);
        yield return new WaitForSeconds(2.0f);
        mc_TrayPlates.f_SetPlates((int)C_Enums.OrderType.E_Cocktail, (int)parms[0], (int)parms[1]);
    }
    /// <summary>
    /// Returns the station to an empty state: the buttons and blender are off, all sprites are
    /// cleared, layer tints are back to white, the current color is -1, the filling state is
    /// cleared and unit scale is restored.
    /// </summary>
    public void f_ResetCocktail()
    {
        Vector3 defaultScale = new Vector3(1f, 1f, 1f);
        mh_objBlender.SetActive(false);
        f_SetButtonState(false);
        mh_cupBack.sprite = null;
        mh_cupFront.sprite = null;
        mh_cupSticker.sprite = null;
        for (int i = 0; i < mmh_objJuiceParts.Length; i++)
        {
            mmh_objJuiceParts[i].sprite = null;
            mmh_objJuiceParts[i].color = Color.white;
        }
        f_ResetCurrentColor();
        mh_tube.sprite = null;
        mh_decoration.sprite = null;
        mh_fruit.sprite = null;
        f_ResetFilling();
        if (gameObject.transform.localScale != defaultScale)
        {
            gameObject.transform.localScale = defaultScale;
        }
    }
    /// <summary>
    /// Reassigns the moved parts from the null-state snapshot, using the same keys as
    /// f_GetRenderers. Key 1 replaces the whole layer array and keys 2 to 4 replace the renderer
    /// fields, so later animations drive those renderers. Each entry must hold the matching type,
    /// or the cast throws.
    /// </summary>
    public void f_ResetRenderers()
    {
        Dictionary<int, object> defaultRenderers = mc_nullStateObjects.f_GetCocktail();
        mh_objCup.transform.localPosition = (Vector3)defaultRenderers[0];
        mmh_objJuiceParts = (SpriteRenderer[])defaultRenderers[1];
        mh_tube = (SpriteRenderer)defaultRenderers[2];
        mh_decoration = (SpriteRenderer)defaultRenderers[3];
        mh_fruit = (SpriteRenderer)defaultRenderers[4];
        mh_objBlender.transform.localPosition = (Vector3)defaultRenderers[5];
    }
    /// <summary>
    /// Ends an animation: clears the order-filling flag and puts the plate, stream and fruit back
    /// to no sprite, unit scale and origin, so the next animation starts from the same pose.
    /// </summary>
    public void f_ResetFilling()
    {
        C_GameLevel.f_SetOrderFillingState(false);
        mh_emptyPlate.sprite = null;
        // Alpha goes back to 1 because fillBlender fades the plate out to 0.
        mh_emptyPlate.color = new Color(mh_emptyPlate.color.r, mh_emptyPlate.color.g, mh_emptyPlate.color.b, 1f);
        mh_emptyPlate.transform.localScale = Vector3.one;
        mh_objJuice.sprite = null;
        // Only x and y are reset; z is kept as it was.
        mh_objJuice.transform.localPosition = new Vector3(0f, 0f, mh_objJuice.transform.localPosition.z);
        mh_objJuice.transform.localScale = new Vector3(1f, 1f, 1f);
        mh_objJuice.color = new Color(1f, 1f, 1f, 1f);
        mh_objFruitJiucer.sprite = null;
        mh_objFruitJiucer.transform.localPosition = new Vector3(0f, 0f, mh_objFruitJiucer.transform.localPosition.z);
        mh_objFruitJiucer.transform.localScale = new Vector3(1f, 1f, 1f);
    }
    /// <summary>
    /// Step 1 has no base yet, so only later steps report the current color to the level.
    /// </summary>
    public void f_MixCocktail(int _step)
    {
        if(_step > 1)
        {
            mc_GameLevel.f_UpdateStep((int)C_Enums.OrderType.E_Cocktail, f_GetCurrentColor());
        }
    }
    /// <summary>
    /// Showing starts the endless pulse on button 1 while button 0 stays lit. Hiding stops the
    /// pulse by name and leaves button 1 transparent, so it does not reappear half faded.
    /// </summary>
    public void f_SetButtonState(bool _state)
    {
        if(_state)
        {
            mh_butColor_0.gameObject.SetActive(true);
            mh_butColor_1.gameObject.SetActive(true);
            StartCoroutine("activeButton");
        }
        else
        {
            mh_butColor_1.color = new Color(1f, 1f, 1f, 0f);
            StopCoroutine("activeButton");
            mh_butColor_0.gameObject.SetActive(false);
            mh_butColor_1.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Fades button 1 in over half a second (rate 2 per second) and out over another half, then
    /// starts a new copy of itself, giving a one-second pulse that runs until
    /// f_SetButtonState(false) stops it.
    /// </summary>
    IEnumerator activeButton()
    {
        float _step = 0f;
        Color alphaZero = new Color(1f, 1f, 1f, 0f);
        Color alphaOne = new Color(1f, 1f, 1f, 1f);
        {
            while (_step < 1f)
            {
                mh_butColor_1.color = Color.Lerp(alphaZero, alphaOne, _step);
                _step += Time.deltaTime * 2f;
                yield return null;
            }
            mh_butColor_1.color = alphaOne;
        }
        _step = 0f;
        {
            while (_step < 1f)
            {
                mh_butColor_1.color = Color.Lerp(alphaOne, alphaZero, _step);
                _step += Time.deltaTime * 2f;
                yield return null;
            }
            mh_butColor_1.color = alphaZero;
        }
        StartCoroutine("activeButton");
    }
    public void f_FillBlender(int _elementType)
    {
        C_GameLevel.f_SetOrderFillingState(true);
        object[] parms = new object[] { _elementType };
        StartCoroutine("fillBlender", parms);
    }
    /// <summary>
    /// Shows the fruit on its plate, then the plate stretches 12.5% taller in half a second, the
    /// fruit is pressed three times, and the plate shrinks back while fading out. It ends by
    /// lighting the color buttons and resetting the filling state.
    /// </summary>
    IEnumerator fillBlender(object[] parms)
    {
        float _step = 0f;
        Vector3 startPos = mh_objFruitJiucer.transform.localPosition;
        Vector3 endPos = new Vector3(startPos.x, startPos.y - 0.3f, startPos.z);
        Vector3 minScale = new Vector3(0.5f, 0.5f, 1f);
        Vector3 maxScale = new Vector3(1f, 1f, 1f);
        Vector3 startScalePlate = Vector3.one;
        Vector3 endScalePlate = new Vector3(startScalePlate.x, startScalePlate.y + 0.125f, startScalePlate.z);
        mh_objFruitJiucer.sprite = mm_baseFruit[(int)parms[0]];
        mh_emptyPlate.sprite = mm_basesPlates[(int)parms[0]];
        {
            while(_step < 1f)
            {
                mh_emptyPlate.transform.localScale = Vector3.Lerp(startScalePlate, endScalePlate, _step);
                _step += Time.deltaTime * 2f;
                yield return null;
            }
            mh_emptyPlate.transform.localScale = endScalePlate;
        }
        _step = 0f;
        // Each press plays its sound, restarts from startPos and moves 0.3 down while shrinking to
        // half size in about 0.3 s (rate 3.33), then pauses 0.5 s.
        for (int i = 0; i < 3; i++)
        {
            C_Audio.f_PlayFX(9);
            while(_step < 1f)
            {
                mh_objFruitJiucer.transform.localPosition = Vector3.Lerp(startPos, endPos, _step);
                mh_objFruitJiucer.transform.localScale = Vector3.Lerp(maxScale, minScale, _step);
                _step += Time.deltaTime * 3.33f;
                yield return null;
            }
            mh_objFruitJiucer.transform.localScale = minScale;
            _step = 0f;
            yield return new WaitForSeconds(0.5f);
        }
        _step = 0f;
        {
            while (_step < 1f)
            {
                mh_emptyPlate.transform.localScale = Vector3.Lerp(endScalePlate, startScalePlate, _step);
                mh_emptyPlate.color = new Color(1f, 1f, 1f, 1f - _step);
                _step += Time.deltaTime * 2f;
                yield return null;
            }
            mh_emptyPlate.transform.localScale = startScalePlate;
            mh_emptyPlate.color = new Color(1f, 1f, 1f, 0f);
            mh_emptyPlate.sprite = null;
        }
        // The buttons come on only once the press animation is complete.
        f_SetButtonState(true);
        f_ResetFilling();
    }
    public void f_FillCup(int _elementType)
    {
        // The blender can't be clicked while pouring; its collider is turned back on only when
        // blenderShowAnimation shows the blender again.
        mh_objBlender.GetComponent<Collider>().enabled = false;
        f_SetButtonState(false);
        C_GameLevel.f_SetOrderFillingState(true);
        object[] parms = new object[] { _elementType };
        StartCoroutine("fillCup", parms);
    }
    /// <summary>
    /// Pours in three phases: the stream grows from zero height in half a second and fills layer 0,
    /// then the remaining layers grow one at a time, then the stream shrinks while sliding 0.575
    /// down and the blender leaves. Layer heights start at zero so nothing shows before the stream
    /// arrives.
    /// </summary>
    IEnumerator fillCup(object[] parms)
    {
        float _step = 0f;
        Vector3 maxScale = new Vector3(1f, 1f, 1f);
        Vector3 minScale = new Vector3(1f, 0f, 1f);
        Vector3 startPos = new Vector3(0f, 0f, 0f);
        Vector3 endPos = new Vector3(startPos.x, startPos.y - 0.575f, startPos.z);
        mh_objJuice.transform.localScale = minScale;
        mh_objJuice.sprite = mm_juice[0];
        for (int j = 0; j < mmh_objJuiceParts.Length; j++)
        {
            mmh_objJuiceParts[j].transform.localScale = minScale;
        }
        C_Audio.f_PlayFX(12);
        C_Audio.f_PlayFX(13);
        {
            while(_step < 1f)
            {
                mh_objJuice.transform.localScale = Vector3.Lerp(minScale, maxScale, _step);
                _step += Time.deltaTime * 2f;
                yield return null;
            }
            mh_objJuice.transform.localScale = maxScale;
            mmh_objJuiceParts[0].transform.localScale = maxScale;
        }
        _step = 0f;
        // Animates the stream frames while the layers fill; it is stopped below once the last
        // layer starts.
        StartCoroutine("lineAnimation");
        bool isLineActive = true;
        for (int i = 1; i < mmh_objJuiceParts.Length; i++)
        {
            _step = 0f;
            {
                while(_step < 1f)
                {
                    // Runs once, on the first frame of the last layer: the stream settles on frame
                    // 1 at full size and at the origin.
                    if(isLineActive == true && (i == (mmh_objJuiceParts.Length - 1)))
                    {
                        isLineActive = false;
                        StopCoroutine("lineAnimation");
                        mh_objJuice.sprite = mm_juice[1];
                        mh_objJuice.transform.localPosition = startPos;
                        mh_objJuice.transform.localScale = maxScale;
                    }
                    // From (1,0,1) to (1,1,1) the distance is 1, so MoveTowards by _step matches a
                    // Lerp: at _step 0.4 the layer is 0.4 tall. Each layer takes about 0.25 s at
                    // rate 4.
                    mmh_objJuiceParts[i].transform.localScale = Vector3.MoveTowards(minScale, maxScale, _step);
                    _step += Time.deltaTime * 4f;
                    yield return null;
                }
                mmh_objJuiceParts[i].transform.localScale = maxScale;
            }
        }
        _step = 0f;
        {
            while (_step < 1f)
            {
                mh_objJuice.transform.localScale = Vector3.Lerp(maxScale, minScale, _step);
                mh_objJuice.transform.localPosition = Vector3.Lerp(startPos, endPos, _step);
                _step += Time.deltaTime * 2f;
                yield return null;
            }
            mh_objJuice.transform.localScale = minScale;
            mh_objJuice.transform.localPosition = endPos;
        }
        yield return new WaitForSeconds(0.5f);
        // Hiding the blender ends with f_ResetFilling, which clears the filling state set by
        // f_FillCup.
        f_SetBlender(false);
    }
    /// <summary>
    /// Changes frame every 0.1 s in the order 1, 2, 0. Its counter gains only one frame's
    /// Time.deltaTime per wait, so at 60 fps it restarts itself after about sixty frame changes;
    /// the restart keeps it looping until it is stopped by name.
    /// </summary>
    IEnumerator lineAnimation()
    {
        int spriteNumber = 1;
        float _step = 0f;
        while(_step < 1f)
        {
            mh_objJuice.sprite = mm_juice[spriteNumber];
            if(spriteNumber < 2)
            {
                spriteNumber++;
            }
            else
            {
                spriteNumber = 0;
            }
            _step += Time.deltaTime;
            yield return new WaitForSeconds(0.1f);
        }
        StartCoroutine("lineAnimation");
    }
    public void f_SetBlender(bool _state)
    {
        object[] parms = new object[] { _state };
        StartCoroutine("blenderShowAnimation", parms);
    }
    /// <summary>
    /// Showing waits 0.5 s, activates the blender 0.1 above its current spot, slides it 1.565 to
    /// the right in half a second, waits again, then lowers it 0.1 and enables its collider. Hiding
    /// stops the helper count, lifts the blender 0.1, slides it 1.565 to the left and deactivates
    /// it. Both branches end with f_ResetFilling.
    /// </summary>
    IEnumerator blenderShowAnimation(object[] parms)
    {
        float _step = 0f;
        if ((bool)parms[0] == true)
        {
            yield return new WaitForSeconds(0.5f);
            mh_objBlender.SetActive(true);
            C_Audio.f_PlayFX(14);
            // Positions are taken once, before moving: for example, from (0, 0) the slide runs
            // from (0, 0.1) to (1.565, 0.1), and the drop ends at (1.565, 0).
            Vector3 startPositionHor = new Vector3(mh_objBlender.transform.localPosition.x, mh_objBlender.transform.localPosition.y + 0.1f, mh_objBlender.transform.localPosition.z);
            Vector3 endPositionHor = new Vector3(mh_objBlender.transform.localPosition.x + 1.565f, mh_objBlender.transform.localPosition.y + 0.1f, mh_objBlender.transform.localPosition.z);
            Vector3 startPositionVer = endPositionHor;
            Vector3 endPositionVer = new Vector3(startPositionVer.x, startPositionVer.y - 0.1f, startPositionHor.z);
            {
                while (_step < 1f)
                {
                    mh_objBlender.transform.localPosition = Vector3.Lerp(startPositionHor, endPositionHor, _step);
                    _step += Time.deltaTime * 2f;
                    yield return null;
                }
                mh_objBlender.transform.localPosition = endPositionHor;
            }
            _step = 0f;
            yield return new WaitForSeconds(0.5f);
            {
                while (_step < 1f)
                {
                    mh_objBlender.transform.localPosition = Vector3.Lerp(startPositionVer, endPositionVer, _step);
                    _step += Time.deltaTime * 2f;
                    yield return null;
                }
                mh_objBlender.transform.localPosition = endPositionVer;
                mh_objBlender.GetComponent<Collider>().enabled = true;
            }
        }
        else
        {
            mc_Helper.f_StopCount();
            yield return new WaitForSeconds(0.5f);
            C_Audio.f_PlayFX(14);
            Vector3 startPositionHor = new Vector3(mh_objBlender.transform.localPosition.x, mh_objBlender.transform.localPosition.y + 0.1f, mh_objBlender.transform.localPosition.z);
            Vector3 endPositionHor = new Vector3(mh_objBlender.transform.localPosition.x - 1.565f, mh_objBlender.transform.localPosition.y + 0.1f, mh_objBlender.transform.localPosition.z);
            // From a resting spot (x, y), the lift runs from (x, y) to (x, y + 0.1), and the slide
            // runs from there to (x minus 1.565, y + 0.1).
            Vector3 startPositionVer = new Vector3(startPositionHor.x, startPositionHor.y - 0.1f, startPositionHor.z);
            Vector3 endPositionVer = new Vector3(startPositionVer.x, startPositionHor.y, startPositionHor.z);
            {
                while (_step < 1f)
                {
                    mh_objBlender.transform.localPosition = Vector3.Lerp(startPositionVer, endPositionVer, _step);
                    _step += Time.deltaTime * 2f;
                    yield return null;
                }
                mh_objBlender.transform.localPosition = endPositionVer;
            }
            _step = 0f;
            yield return new WaitForSeconds(0.5f);
            {
                while (_step < 1f)
                {
                    mh_objBlender.transform.localPosition = Vector3.Lerp(startPositionHor, endPositionHor, _step);
                    _step += Time.deltaTime * 2f;
                    yield return null;
                }
                mh_objBlender.transform.localPosition = endPositionHor;
                mh_objBlender.SetActive(false);
            }
        }
        f_ResetFilling();
    }
    public void f_SetObj(int _type)
    {
        C_GameLevel.f_SetOrderFillingState(true);
        object[] parms = new object[] { _type };
        StartCoroutine("objAnimation", parms);
    }
    /// <summary>
    /// Drops the chosen part into place: type 0 is the tube, 1 the decoration and 2 the fruit. The
    /// part is raised 0.1, waits half a second and falls back in about 0.25 s, then the sound plays
    /// and the filling state clears.
    /// </summary>
    IEnumerator objAnimation(object[] parms)
    {
        SpriteRenderer _sprite = new SpriteRenderer();
        float _step = 0f;
        if ((int)parms[0] == 0)
        {
            _sprite = mh_tube;
        }
        else if ((int)parms[0] == 1)
        {
            _sprite = mh_decoration;
        }
        else if ((int)parms[0] == 2)
        {
            _sprite = mh_fruit;
        }
        Vector3 endPosition = _sprite.transform.localPosition;
        Vector3 startPosition = new Vector3(_sprite.transform.localPosition.x, _sprite.transform.localPosition.y + 0.1f, _sprite.transform.localPosition.z);
        _sprite.transform.localPosition = startPosition;
        yield return new WaitForSeconds(0.5f);
        {
            while (_step < 1f)
            {
                _sprite.transform.localPosition = Vector3.Lerp(startPosition, endPosition, _step);
                _step += Time.deltaTime * 4f;
                yield return null;
            }
            _sprite.transform.localPosition = endPosition;
        }
        C_Audio.f_PlayFX(9);
        f_ResetFilling();
        yield return new WaitForSeconds(0.5f);
        // Only the fruit, the last part, sets the order item state, after another half second.
        if ((int)parms[0] == 2)
        {
            C_OrderItem.f_SetState(true);
        }
    }
    public void f_SetCup()
    {
        C_GameLevel.f_SetOrderFillingState(true);
        StartCoroutine("cupAnimation");
    }
    /// <summary>
    /// Raises the cup 0.1, waits, lowers it in half a second, plays the landing sound and half a
    /// second later brings in the blender. The filling state set by f_SetCup stays on until the
    /// blender animation resets it.
    /// </summary>
    IEnumerator cupAnimation()
    {
        float _step = 0f;
        Vector3 endPosition = mh_objCup.transform.localPosition;
        Vector3 startPosition = new Vector3(mh_objCup.transform.localPosition.x, mh_objCup.transform.localPosition.y + 0.1f, mh_objCup.transform.localPosition.z);
        mh_objCup.transform.localPosition = startPosition;
        yield return new WaitForSeconds(0.5f);
        {
            while (_step < 1f)
            {
                mh_objCup.transform.localPosition = Vector3.Lerp(startPosition, endPosition, _step);
                _step += Time.deltaTime * 2f;
                yield return null;
            }
            mh_objCup.transform.localPosition = endPosition;
        }
        C_Audio.f_PlayFX(11);
        yield return new WaitForSeconds(0.5f);
        f_SetBlender(true);
    }
    /// <summary>
    /// Places the drink 0.3 above the cursor's world point, at z -4.5.
    /// </summary>
    public void f_FollowPoint()
    {
        gameObject.transform.position = new Vector3(
            Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
            Camera.main.ScreenToWorldPoint(Input.mousePosition).y + 0.3f,
            -4.5f
            );
    }
    public void f_LandToClient()
    {
        C_GameLevel.f_SetOrderFillingState(true);
        StartCoroutine("landingAnimation");
    }
    /// <summary>
    /// Places the drink 0.25 above a point offset by (0.2, 0.3) from the client's hands at z -1,
    /// waits, lowers it in half a second, clears the filling state and sends the client out.
    /// </summary>
    IEnumerator landingAnimation()
    {
        float _step = 0f;
        Vector3 endPos = new Vector3(mc_Client.f_GetHandsPosition().x + 0.2f, mc_Client.f_GetHandsPosition().y + 0.3f, -1f);
        Vector3 startPos = new Vector3(endPos.x, endPos.y + 0.25f, endPos.z);
        gameObject.transform.position = startPos;
        yield return new WaitForSeconds(0.5f);
        {
            while (_step < 1f)
            {
                gameObject.transform.position = Vector3.Lerp(startPos, endPos, _step);
                _step += Time.deltaTime * 2f;
                yield return null;
            }
            gameObject.transform.position = endPos;
        }
        f_ResetFilling();
        mc_Client.f_GoOut(true);
    }
    /// <summary>
    /// These return world positions, unlike the local positions returned by f_GetRenderers.
    /// </summary>
    public Vector3 f_GetJuicerButtonPosition()
    {
        return mh_objBlender.transform.position;
    }
    public Vector3 f_GetCocktailPosition()
    {
        return mh_objCocktailCenter.transform.position;
    }
    public Vector3 f_GetJuicerPosition()
    {
        return mh_objJuicerCenter.transform.position;
    }
}
