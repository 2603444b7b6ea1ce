/*
 * Drives the serving tray's plates through each step of a cake, cocktail or ice-cream order. The
 * static f_Init loads every sprite set from Resources once. f_SetPlates then picks a sprite set,
 * plate type and pause for the step and starts the scalePlates coroutine, which waits, shrinks the
 * plates, refills them with distinct random sprites through f_FillPlates and grows them back.
 * Alongside it, f_ShowHelp starts a coroutine that, after its own pause, tells the helper which
 * order type and step to count. The tray-filling flag on C_GameLevel is raised while plates shrink
 * and lowered only when a grow finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_TrayPlates : MonoBehaviour
{
    #region Variables
        #region Serialized
    [SerializeField] private C_Cake mc_Cake;
    [SerializeField] private C_Cocktail mc_Cocktail;
    [SerializeField] private C_IceCream mc_IceCream;
    [SerializeField] private C_NullStateObjects mc_NullStateObjects;
    [SerializeField] private C_Helper mc_Helper;
    /// <summary>
    /// Its world position is what f_GetTrayPosition returns.
    /// </summary>
    [SerializeField] private GameObject mh_objTrayCenter; 

    /// <summary>
    /// Plate order matters: f_SetNullPositions pairs index i with the i-th stored null-state
    /// position, and f_GetPlate indexes this array directly.
    /// </summary>
    [SerializeField] private C_Plate[] mmc_plates = new C_Plate[0];
        #endregion

        #region Static
    /// <summary>
    /// Static, so every tray instance shares these arrays; the declared length fixes how many
    /// sprites f_Init loads, here indices 0 to 4.
    /// </summary>
    [SerializeField] private static Sprite[] mm_cakeCups = new Sprite[5];
    [SerializeField] private static Sprite[] mm_cakeBases = new Sprite[5];
    [SerializeField] private static Sprite[] mm_cakeBags = new Sprite[5];
    [SerializeField] private static Sprite[] mm_cakeToppings = new Sprite[5];
    [SerializeField] private static Sprite[] mm_cakeDecorations = new Sprite[7];

    [SerializeField] private static Sprite[] mm_cocktailBases = new Sprite[5];
    [SerializeField] private static Sprite[] mm_cocktailCups = new Sprite[5];
    [SerializeField] private static Sprite[] mm_cocktailTubes = new Sprite[6];
    [SerializeField] private static Sprite[] mm_cocktailDecorations = new Sprite[5];
    [SerializeField] private static Sprite[] mm_cocktailFruits = new Sprite[6];

    [SerializeField] private static Sprite[] mm_iceCreamVases = new Sprite[5];
    [SerializeField] private static Sprite[] mm_iceCreamBoxes = new Sprite[5];
    [SerializeField] private static Sprite[] mm_iceCreamJams = new Sprite[5];
    [SerializeField] private static Sprite[] mm_iceCreamToppings = new Sprite[7];
    [SerializeField] private static Sprite[] mm_iceCreamDecorations = new Sprite[5];
    #endregion
    #endregion
    #region Functions
    /// <summary>
    /// Must run before any f_SetPlates call, otherwise the arrays still hold only nulls.
    /// Resources.Load returns null for a path it cannot find, so a missing file leaves that slot
    /// null rather than throwing.
    /// </summary>
    public static void f_Init()
    {
        for (int i = 0; i < mm_cakeCups.Length; i++)
        {
            mm_cakeCups[i] = Resources.Load<Sprite>("Room/Cake/cups/cup_" + i + "_back");
        }
        for (int i = 0; i < mm_cakeBases.Length; i++)
        {
            mm_cakeBases[i] = Resources.Load<Sprite>("Room/Cake/bases/base_" + i);
        }
        for (int i = 0; i < mm_cakeBags.Length; i++)
        {
            mm_cakeBags[i] = Resources.Load<Sprite>("Room/Cake/bags/bag_" + i);
        }
        for (int i = 0; i < mm_cakeToppings.Length; i++)
        {
            // Cake and ice-cream toppings read the same topping_ files; the cake array takes the
            // first 5 and the ice-cream array the first 7.
            mm_cakeToppings[i] = Resources.Load<Sprite>("Room/Plates/toppings/topping_" + i);
        }
        for (int i = 0; i < mm_cakeDecorations.Length; i++)
        {
            mm_cakeDecorations[i] = Resources.Load<Sprite>("Room/Plates/decorations/decoration_" + i);
        }

        for (int i = 0; i < mm_cocktailBases.Length; i++)
        {
            mm_cocktailBases[i] = Resources.Load<Sprite>("Room/Plates/cocktailBases/base_" + i);
        }
        for (int i = 0; i < mm_cocktailCups.Length; i++)
        {
            mm_cocktailCups[i] = Resources.Load<Sprite>("Room/Cocktail/cups/cup_" + i);
        }
        for (int i = 0; i < mm_cocktailTubes.Length; i++)
        {
            mm_cocktailTubes[i] = Resources.Load<Sprite>("Room/Plates/tubes/tube_" + i);
        }
        for (int i = 0; i < mm_cocktailDecorations.Length; i++)
        {
            mm_cocktailDecorations[i] = Resources.Load<Sprite>("Room/Plates/cocktailDecorations/decoration_" + i);
        }
        for (int i = 0; i < mm_cocktailFruits.Length; i++)
        {
            // Cocktail fruits read the same decoration_ files as cake decorations, indices 0 to 5.
            mm_cocktailFruits[i] = Resources.Load<Sprite>("Room/Plates/decorations/decoration_" + i);
        }
      
        for (int i = 0; i < mm_iceCreamVases.Length; i++)
        {
            mm_iceCreamVases[i] = Resources.Load<Sprite>("Room/Plates/vases/vase_" + i + "_back");
        }
        for (int i = 0; i < mm_iceCreamBoxes.Length; i++)
        {
            mm_iceCreamBoxes[i] = Resources.Load<Sprite>("Room/IceCream/boxes/box_" + i);
        }
        for (int i = 0; i < mm_iceCreamJams.Length; i++)
        {
            mm_iceCreamJams[i] = Resources.Load<Sprite>("Room/Plates/jams/jam_" + i);
        }
        for (int i = 0; i < mm_iceCreamToppings.Length; i++)
        {
            mm_iceCreamToppings[i] = Resources.Load<Sprite>("Room/Plates/toppings/topping_" + i);
        }
        for (int i = 0; i < mm_iceCreamDecorations.Length; i++)
        {
            // Offset by 8, so i = 0 loads decoration_8 and i = 4 loads decoration_12.
            mm_iceCreamDecorations[i] = Resources.Load<Sprite>("Room/Plates/decorations/decoration_" + (i + 8));
        }
    }

    /// <summary>
    /// Dispatches one step of an order. Steps with no case, and unknown order types, do nothing.
    /// Most cases pass the same pause to the plate coroutine and to f_ShowHelp, so the hint is
    /// scheduled for about the moment the plates start to shrink.
    /// </summary>
    public void f_SetPlates(int _orderType, int _levelNumber, int _step)
    {
        switch (_orderType)
        {
            case (int)C_Enums.OrderType.E_Cake:
                switch (_step)
                {
                    case 0:
                        f_ScalePlates(mm_cakeCups, 0, 1, 0.05f);
                        f_ShowHelp(_orderType, _step, 0.05f);
                        break;
                    case 1:
                        f_ScalePlates(mm_cakeBases, 1, 1, 0.05f);
                        f_ShowHelp(_orderType, _step, 0.05f);
                        break;
                    case 2:
                        f_ScalePlates(mm_cakeBags, 2, 2, 0.05f);
                        f_ShowHelp(_orderType, _step, 0.05f);
                        break;
                    case 3:
                        f_ScalePlates(mm_cakeToppings, 3, 0, 0, 0.5f);
                        f_ShowHelp(_orderType, _step, 0.5f);
                        break;
                    case 4:
                        f_ScalePlates(mm_cakeToppings, 3, 1, 0, 0.05f);
                        f_ShowHelp(_orderType, _step, 0.05f);
                        break;
                    case 5:
                        f_ScalePlates(mm_cakeDecorations, 4, 0, 0.05f);
                        f_ShowHelp(_orderType, _step, 0.05f);
                        break;
                }
                break;
            case (int)C_Enums.OrderType.E_Cocktail:
                switch(_step)
                {
                    case 0:
                        f_ScalePlates(mm_cocktailCups, 0, 3, 0.1f);
                        f_ShowHelp(_orderType, _step, 0.1f);
                        break;
                    case 1:
                        f_ScalePlates(mm_cocktailBases, 1, 0, 2f);
                        f_ShowHelp(_orderType, _step, 2f);
                        break;
                    case 2:
                        // Cocktail step 2 only shrinks and clears the tray; colliders are switched
                        // off at once, so they are already off while the shrink plays.
                        f_ScalePlates(true, 2.5f);
                        f_TurnOffPlates();
                        f_ShowHelp(_orderType, _step, 2.5f);
                        break;
                    case 3:
                        // The help waits 5 s while the refill waits 3 s, so the hint comes 2 s
                        // after the plates begin to shrink.
                        f_ScalePlates(mm_cocktailTubes, 2, 5, 3f);
                        f_ShowHelp(_orderType, _step, 5f);
                        break;
                    case 4:
                        f_ScalePlates(mm_cocktailDecorations, 3, 0, 0.1f);
                        f_ShowHelp(_orderType, _step, 0.1f);
                        break;
                    case 5:
                        f_ScalePlates(mm_cocktailFruits, 4, 0, 0.1f);
                        f_ShowHelp(_orderType, _step, 0.1f);
                        break;
                }
                break;
            case (int)C_Enums.OrderType.E_IceCream:
                switch(_step)
                {
                    case 0:
                        f_ScalePlates(mm_iceCreamVases, 0, 4, 0.1f);
                        f_ShowHelp(_orderType, _step, 0.1f);
                        break;
                    case 1:
                        // Steps 1 to 3 reuse the box sprites with step type 0, 1 and 2; each
                        // refill draws a fresh random set.
                        f_ScalePlates(mm_iceCreamBoxes, 1, 0, 0, 0.1f);
                        f_ShowHelp(_orderType, _step, 0.1f);
                        break;
                    case 2:
                        f_ScalePlates(mm_iceCreamBoxes, 1, 1, 0, 0.5f);
                        f_ShowHelp(_orderType, _step, 0.5f);
                        break;
                    case 3:
                        f_ScalePlates(mm_iceCreamBoxes, 1, 2, 0, 0.5f);
                        f_ShowHelp(_orderType, _step, 0.5f);
                        break;
                    case 4:
                        f_ScalePlates(mm_iceCreamJams, 2, 0, 0, 0.5f);
                        f_ShowHelp(_orderType, _step, 0.5f);
                        break;
                    case 5:
                        f_ScalePlates(mm_iceCreamJams, 2, 1, 0, 1f);
                        f_ShowHelp(_orderType, _step, 1f);
                        break;
                    case 6:
                        f_ScalePlates(mm_iceCreamJams, 2, 2, 0, 1f);
                        f_ShowHelp(_orderType, _step, 1f);
                        break;
                    case 7:
                        f_ScalePlates(mm_iceCreamToppings, 3, 0, 0, 1f);
                        f_ShowHelp(_orderType, _step, 1f);
                        break;
                    case 8:
                        f_ScalePlates(mm_iceCreamToppings, 3, 1, 0, 0.1f);
                        f_ShowHelp(_orderType, _step, 0.1f);
                        break;
                    case 9:
                        f_ScalePlates(mm_iceCreamDecorations, 4, 0, 0, 0.1f);
                        f_ShowHelp(_orderType, _step, 0.1f);
                        break;
                    case 10:
                        f_ScalePlates(mm_iceCreamDecorations, 4, 1, 0, 0.1f);
                        f_ShowHelp(_orderType, _step, 0.1f);
                        break;
                    case 11:
                        f_ScalePlates(mm_iceCreamDecorations, 4, 2, 0, 0.1f);
                        f_ShowHelp(_orderType, _step, 0.1f);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Arguments are packed into one array because the string form of StartCoroutine passes a
    /// single object. The step is sent as _step + 1, so step 0 reaches the helper as 1.
    /// </summary>
    public void f_ShowHelp(int _ordertype, int _step, float _addPause)
    {
        object[] parms = new object[] { _ordertype, _step + 1, _addPause };
        StartCoroutine("showHelp", parms);
    }

    private IEnumerator showHelp(object[] parms)
    {
        float step = 0;

        // Sums scaled frame time and exits on the first frame where the total reaches the pause; a
        // 0.1 s pause at 60 fps takes about 6 frames.
        while (step < (float) parms[2])
        {
            step += Time.deltaTime;
            yield return null;
        }

        mc_Helper.f_StartCount((int)parms[0], (int)parms[1]);
    }

    /// <summary>
    /// No bounds check: an index outside mmc_plates throws IndexOutOfRangeException.
    /// </summary>
    public C_Plate f_GetPlate(int _plate)
    {
        return mmc_plates[_plate];
    }

    /// <summary>
    /// Resets each plate's element and hides its spoon; the shrink-only path of scalePlates ends
    /// here.
    /// </summary>
    public void f_ClearPlates()
    {
        for (int i = 0; i < mmc_plates.Length; i++)
        {
            mmc_plates[i].f_ResetElement();
            mmc_plates[i].f_SetSpoonState(false);
        }
    }

    public void f_TurnOffPlates()
    {
        for (int i = 0; i < mmc_plates.Length; i++)
        {
            mmc_plates[i].f_TurnOffColliders();
        }
    }

    /// <summary>
    /// Moves each plate to the matching entry of the null-state plate positions, so that array must
    /// be at least as long as mmc_plates.
    /// </summary>
    public void f_SetNullPositions()
    {
        for (int i = 0; i < mmc_plates.Length; i++)
        {
            mmc_plates[i].transform.localPosition = mc_NullStateObjects.f_GetPlates()[i];
        }
    }

    /// <summary>
    /// Gives each plate a different random index into _itemType; the retry loop stops only when an
    /// unused index exists, so the array must hold at least as many sprites as there are plates.
    /// With 5 sprites and 3 plates, draws of 2, 2, 4, 0 give plates 2, 4 and 0.
    /// </summary>
    public void f_FillPlates(Sprite[] _itemType, int _step, int _plateType)
    {
        List<int> elementNumbers = new List<int>();
        int elementNumber;
        for (int i = 0; i < mmc_plates.Length; i++)
        {
            do
            {
                elementNumber = Random.Range(0, _itemType.Length);
            } while (elementNumbers.Contains(elementNumber));
            elementNumbers.Add(elementNumber);
            mmc_plates[i].f_SetElement(elementNumber, _itemType[elementNumber]);
            mmc_plates[i].f_SetCollider(_plateType);

            // Compared by reference against the static arrays, so only those exact arrays turn on
            // the spoon or tilt, not a copy holding the same sprites.
            if (_itemType == mm_iceCreamBoxes)
            {
                mmc_plates[i].f_SetSpoonState(true);
            }
            else
            {
                mmc_plates[i].f_SetSpoonState(false);
            }

            // Tubes tilt 65 degrees and bags 20 degrees around z; everything else is set upright,
            // because plates otherwise keep the rotation of the previous fill.
            if (_itemType == mm_cocktailTubes)
            {
                mmc_plates[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 65));
            }
            else if (_itemType == mm_cakeBags)
            {
                mmc_plates[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 20));
            }
            else
            {
                mmc_plates[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
        }
    }

    /// <summary>
    /// Variant reached through the six-element scalePlates path: here tubes tilt -65 degrees, bags
    /// are not tilted, and rotation is set before the spoon state.
    /// </summary>
    public void f_FillPlates(Sprite[] _itemType, int _step, int _stepType, int _plateType)
    {
        List<int> elementNumbers = new List<int>();
        int elementNumber;
        for (int i = 0; i < mmc_plates.Length; i++)
        {
            do
            {
                elementNumber = Random.Range(0, _itemType.Length);
            } while (elementNumbers.Contains(elementNumber));
            elementNumbers.Add(elementNumber);
            mmc_plates[i].f_SetElement(elementNumber, _itemType[elementNumber]);
            mmc_plates[i].f_SetCollider(_plateType);

            if (_itemType == mm_cocktailTubes)
            {
                mmc_plates[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, -65));
            }
            else
            {
                mmc_plates[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }

            if (_itemType == mm_iceCreamBoxes)
            {
                mmc_plates[i].f_SetSpoonState(true);
            }
            else
            {
                mmc_plates[i].f_SetSpoonState(false);
            }
        }
    }

    /// <summary>
    /// parms[0] selects the mode: -1 waits the pause, shrinks, refills and starts a grow; 0 shrinks
    /// and clears; 1 activates and grows. For mode -1 the pause is the last element, index 4 of the
    /// five-element array or index 5 of the six-element one.
    /// </summary>
    private IEnumerator scalePlates(object[] parms)
    {
        Color color = new Color(1,1,1,1);
        float currentTime = 0;
        float maxTime = 0.25f;
        Vector3 scaleOne = new Vector3(1, 1, 1);
        // z stays 1, so only x and y shrink; at currentTime 0.125 of 0.25 the lerp gives (0.5,
        // 0.5, 1).
        Vector3 scaleZero = new Vector3(0, 0, 1);
        // Restores full opacity on every plate before any animation runs.
        for (int i = 0; i < mmc_plates.Length; i++)
        {
            mmc_plates[i].GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1);
        }

        if ((int)parms[0] == -1)
        {
            C_GameLevel.f_SetTrayFillingState(true);
            if (parms.Length == 5)
            {
                yield return new WaitForSeconds((float)parms[4]);
            }
            else if (parms.Length == 6)
            {
                yield return new WaitForSeconds((float)parms[5]);
            }
            C_Audio.f_PlayFX(15);
            while (currentTime < maxTime)
            {
                for (int i = 0; i < mmc_plates.Length; i++)
                {
                    mmc_plates[i].GetComponent<SpriteRenderer>().transform.localScale = Vector3.Lerp(scaleOne, scaleZero, currentTime / maxTime);
                }
                currentTime += Time.deltaTime;
                yield return null;
            }
            // The loop ends on the first frame at or past 0.25 s, after applying a fraction below
            // 1, so the scale is snapped to its end value here.
            for (int i = 0; i < mmc_plates.Length; i++)
            {
                mmc_plates[i].GetComponent<SpriteRenderer>().transform.localScale = scaleZero;
            }

            // The refill overload is chosen by array length, so the element order set in the
            // f_ScalePlates overloads must stay as it is.
            if (parms.Length == 5)
            {
                f_FillPlates((Sprite[])parms[1], (int)parms[2], (int)parms[3]);
            }
            else if (parms.Length == 6)
            {
                f_FillPlates((Sprite[])parms[1], (int)parms[2], (int)parms[3], (int)parms[4]);
            }

            // Starts a second coroutine for the grow rather than growing inline; that mode 1 run
            // is what lowers the filling flag.
            f_ScalePlates(false, 0);
        }
        else if ((int)parms[0] == 0)
        {
            // This branch raises the filling flag but never lowers it; it stays up until a later
            // grow completes.
            C_GameLevel.f_SetTrayFillingState(true);
            C_Audio.f_PlayFX(15);
            while (currentTime < maxTime)
            {
                for (int i = 0; i < mmc_plates.Length; i++)
                {
                    mmc_plates[i].GetComponent<SpriteRenderer>().transform.localScale = Vector3.Lerp(scaleOne, scaleZero, currentTime / maxTime);
                }
                currentTime += Time.deltaTime;
                yield return null;
            }
            // No snap to zero here: plates keep the last lerp value, just above zero, and are then
            // cleared.
            f_ClearPlates();
        }
        else if ((int)parms[0] == 1)
        {
            for (int i = 0; i < mmc_plates.Length; i++)
            {
                mmc_plates[i].gameObject.SetActive(true);
            }
            C_Audio.f_PlayFX(15);
            while (currentTime < maxTime)
            {
                for (int i = 0; i < mmc_plates.Length; i++)
                {
                    mmc_plates[i].GetComponent<SpriteRenderer>().transform.localScale = Vector3.Lerp(scaleZero, scaleOne, currentTime / maxTime);
                }
                currentTime += Time.deltaTime;
                yield return null;
            }
            for (int i = 0; i < mmc_plates.Length; i++)
            {
                mmc_plates[i].GetComponent<SpriteRenderer>().transform.localScale = scaleOne;
            }
            C_GameLevel.f_SetTrayFillingState(false);
        }
    }

    /// <summary>
    /// _clear picks mode 0 (shrink and clear) or mode 1 (activate and grow).
    /// </summary>
    public void f_ScalePlates(bool _clear, float _addPause)
    {
        int state;
        if (_clear)
        {
            state = 0;
        }
        else
        {
            state = 1;
        }
        object[] parms = new object[] { state, _addPause };
        StartCoroutine("scalePlates", parms);
    }

    /// <summary>
    /// Five-element form, read by scalePlates as [mode, sprites, step, plateType, pause].
    /// </summary>
    public void f_ScalePlates(Sprite[] _itemType, int _step, int _plateType, float _addPause)
    {
        int state = -1;
        object[] parms = new object[] { state, _itemType, _step, _plateType, _addPause };
        StartCoroutine("scalePlates", parms);
    }

    /// <summary>
    /// Six-element form, read as [mode, sprites, step, stepType, plateType, pause].
    /// </summary>
    public void f_ScalePlates(Sprite[] _itemType, int _step, int _stepType, int _plateType, float _addPause)
    {
        int state = -1;
        object[] parms = new object[] { state, _itemType, _step, _stepType, _plateType, _addPause };
        StartCoroutine("scalePlates", parms);
    }

    public Vector3 f_GetTrayPosition()
    {
        return mh_objTrayCenter.transform.position;
    }
    #endregion
}
