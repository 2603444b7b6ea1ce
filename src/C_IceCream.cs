/*
 * Builds and animates an ice cream order sprite by sprite. A static loader fills topping and
 * decoration sprite tables that every instance shares, and each instance writes sprites to its own
 * renderers, either all at once for a preview or one table step at a time. Table steps 1 to 12
 * arrive through f_SetIceCreamTable, which picks the renderer and sprite, starts the matching
 * animation coroutine and then schedules the tray plates. Each f_Set* starter raises the
 * order-filling flag on C_GameLevel, and its coroutine lowers it again through f_ResetFilling when
 * it finishes. f_Init must run before any instance reads the static tables.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_IceCream : MonoBehaviour {
    /// <summary>
    /// Curves sampled in ballAnimation with a progress value from 0 to 1. The X and Y curves give
    /// the spoon's world offset from its start position, and the rotation curve is multiplied by 44
    /// to get degrees about Z.
    /// </summary>
    [SerializeField] private AnimationCurve animX;
    [SerializeField] private AnimationCurve animY;
    [SerializeField] private AnimationCurve animRot;

    /// <summary>
    /// Topping sprite arrays with five variants per type. They live only until f_Init moves them
    /// into md_iceCreamToppings and nulls these fields.
    /// </summary>
    private static Sprite[] mm_toppings_0 = new Sprite[5];
    private static Sprite[] mm_toppings_1 = new Sprite[5];
    private static Sprite[] mm_toppings_2 = new Sprite[5];
    private static Sprite[] mm_toppings_3 = new Sprite[5];
    private static Sprite[] mm_toppings_4 = new Sprite[5];
    private static Sprite[] mm_toppings_5 = new Sprite[5];
    private static Sprite[] mm_toppings_6 = new Sprite[5];
    /// <summary>
    /// Shared by all instances. The key is the topping type (0 to 6) and the value holds its five
    /// sprite variants, so a lookup is md_iceCreamToppings[type][variant] with variant 0 to 4.
    /// </summary>
    private static Dictionary<int, Sprite[]> md_iceCreamToppings = new Dictionary<int, Sprite[]>();

    /// <summary>
    /// Decoration counterpart of the topping arrays, with three variants per type. These fields are
    /// also nulled once f_Init has filled md_iceCreamDecorations.
    /// </summary>
    private static Sprite[] mm_decorations_0 = new Sprite[3];
    private static Sprite[] mm_decorations_1 = new Sprite[3];
    private static Sprite[] mm_decorations_2 = new Sprite[3];
    private static Sprite[] mm_decorations_3 = new Sprite[3];
    private static Sprite[] mm_decorations_4 = new Sprite[3];
    /// <summary>
    /// The key is decoration type 0 to 4 and the value holds its three variants. Table steps pick a
    /// variant with Random.Range(0, 3), whose upper bound is exclusive, so indices 0 to 2 come out.
    /// </summary>
    private static Dictionary<int, Sprite[]> md_iceCreamDecorations = new Dictionary<int, Sprite[]>();
    
    /// <summary>
    /// Inspector sprite sets indexed by the element type chosen in an order step. Vase back and
    /// front are read with the same index, so the two halves always come from the same vase.
    /// </summary>
    [SerializeField] private Sprite[] mm_vase_back;
    [SerializeField] private Sprite[] mm_vase_front;
    [SerializeField] private Sprite[] mm_bases;
    [SerializeField] private Sprite[] mm_jams;
    [SerializeField] private Sprite[] mm_jamsRecipe;
    [SerializeField] private Sprite[] mm_jamsPlates;
    [SerializeField] private Sprite[] mm_toppingsPlates;
    [SerializeField] private Sprite[] mm_decorationsPlates;
    /// <summary>
    /// Line tint for each jam type, filled by f_Init and indexed by the jam element type in
    /// jamAnimation, so jam types must stay within 0 to 4.
    /// </summary>
    [SerializeField] private static Color[] mm_jamLinesColors = new Color[5];

    /// <summary>
    /// Renderers written by the preview and table methods. f_ResetRenderers can replace both vase
    /// renderers and every array from mmh_iceBall to mmh_decoration_3 with the set held by
    /// mc_nullStateObjects.
    /// </summary>
    [SerializeField] private SpriteRenderer mh_vaseBack;
    [SerializeField] private SpriteRenderer mh_vaseFront;
    [SerializeField] private SpriteRenderer[] mmh_iceBall;
    [SerializeField] private SpriteRenderer[] mmh_jam;
    [SerializeField] private SpriteRenderer[] mmh_topping_1;
    [SerializeField] private SpriteRenderer[] mmh_topping_2;
    [SerializeField] private SpriteRenderer[] mmh_topping_3;
    [SerializeField] private SpriteRenderer[] mmh_decoration_1;
    [SerializeField] private SpriteRenderer[] mmh_decoration_2;
    [SerializeField] private SpriteRenderer[] mmh_decoration_3;
    /// <summary>
    /// Helper renderers used only while animating. mh_emptyPlate is the topping or jam plate that
    /// is scaled and faded, and mh_objJamPlate is the pouring jam line. f_ResetFilling returns all
    /// three to their rest state.
    /// </summary>
    [SerializeField] private SpriteRenderer mh_objFilling;
    [SerializeField] private SpriteRenderer mh_emptyPlate;
    [SerializeField] private SpriteRenderer mh_objJamPlate;
    /// <summary>
    /// Frames for the jam line. lineAnimation cycles indices 1, 2, 0 and jamAnimation shows index 1
    /// while the line grows, so at least three frames are needed.
    /// </summary>
    [SerializeField] private Sprite[] mm_jamLines;
    /// <summary>
    /// The spoon is shown while a ball is scooped. mh_SpoonRenderers needs at least three entries,
    /// because ballAnimation clears index 2 and restores the colour of 0 and 1.
    /// </summary>
    [SerializeField] private GameObject mh_objSpoon;
    [SerializeField] private SpriteRenderer[] mh_SpoonRenderers;
    [SerializeField] private SpriteRenderer mh_SpoonBall;
    [SerializeField] private GameObject mh_objSpoonPoint;

    [SerializeField] private C_OrderItem mc_OrderItem;
    [SerializeField] private C_Client mc_Client;
    [SerializeField] private C_NullStateObjects mc_nullStateObjects;
    [SerializeField] private C_GameLevel mc_GameLevel;
    [SerializeField] private C_Timer mc_Timer;
    [SerializeField] private C_TrayPlates mc_TrayPlates;

    [SerializeField] private GameObject mh_objOrder_icecream;
    [SerializeField] private GameObject mh_objIceCreamCenter;
    [SerializeField] private C_Helper mc_Helper;

    /// <summary>
    /// Number of the container this ice cream is tied to. -1 means no container is set.
    /// </summary>
    private int m_iceBox = -1;

    //инициализация
    public static void f_Init() {
        // Must run once before any instance uses the shared tables. A second call fails because
        // the source arrays are nulled below and Dictionary.Add throws on a repeated key.
        // Resources.Load returns null for a missing path, which shows up later as an empty sprite
        // rather than as an error here.
        for (int n = 0; n < 5; n++) {
            mm_toppings_0[n] = Resources.Load<Sprite>("Room/Toppings/ball_" + n.ToString());
            mm_toppings_1[n] = Resources.Load<Sprite>("Room/Toppings/choke_" + n.ToString());
            mm_toppings_2[n] = Resources.Load<Sprite>("Room/Toppings/heart_" + n.ToString());
            mm_toppings_3[n] = Resources.Load<Sprite>("Room/Toppings/mms_" + n.ToString());
            mm_toppings_4[n] = Resources.Load<Sprite>("Room/Toppings/star_" + n.ToString());
            mm_toppings_5[n] = Resources.Load<Sprite>("Room/Toppings/marmelade_" + n.ToString());
            mm_toppings_6[n] = Resources.Load<Sprite>("Room/Toppings/peanut_" + n.ToString());
        }
        // The dictionary stores the array references themselves, so nulling the fields afterwards
        // leaves the entries intact.
        md_iceCreamToppings.Add(0, mm_toppings_0);
        md_iceCreamToppings.Add(1, mm_toppings_1);
        md_iceCreamToppings.Add(2, mm_toppings_2);
        md_iceCreamToppings.Add(3, mm_toppings_3);
        md_iceCreamToppings.Add(4, mm_toppings_4);
        md_iceCreamToppings.Add(5, mm_toppings_5);
        md_iceCreamToppings.Add(6, mm_toppings_6);

        mm_toppings_0 = null;
        mm_toppings_1 = null;
        mm_toppings_2 = null;
        mm_toppings_3 = null;
        mm_toppings_4 = null;
        mm_toppings_5 = null;
        mm_toppings_6 = null;

        for (int n = 0; n < 3; n++) {
            mm_decorations_0[n] = Resources.Load<Sprite>("Room/Decorations/cookieWhite_" + n.ToString());
            mm_decorations_1[n] = Resources.Load<Sprite>("Room/Decorations/chokeDark_" + n.ToString());
            mm_decorations_2[n] = Resources.Load<Sprite>("Room/Decorations/waffle_" + n.ToString());
            mm_decorations_3[n] = Resources.Load<Sprite>("Room/Decorations/cookieDark_" + n.ToString());
            mm_decorations_4[n] = Resources.Load<Sprite>("Room/Decorations/chokeWhite_" + n.ToString());
        }
        md_iceCreamDecorations.Add(0, mm_decorations_0);
        md_iceCreamDecorations.Add(1, mm_decorations_1);
        md_iceCreamDecorations.Add(2, mm_decorations_2);
        md_iceCreamDecorations.Add(3, mm_decorations_3);
        md_iceCreamDecorations.Add(4, mm_decorations_4);

        mm_decorations_0 = null;
        mm_decorations_1 = null;
        mm_decorations_2 = null;
        mm_decorations_3 = null;
        mm_decorations_4 = null;

        // Five jam line colours given as RGB, with alpha defaulting to 1. The index is the jam
        // element type.
        mm_jamLinesColors[0] = new Color(0.29f, 0.058f, 0.058f);
        mm_jamLinesColors[1] = new Color(0.94f, 0.6f, 0.29f);
        mm_jamLinesColors[2] = new Color(1f, 0.019f, 0.215f);
        mm_jamLinesColors[3] = new Color(0.94f, 0.84f, 0.29f);
        mm_jamLinesColors[4] = new Color(0.68f, 0.94f, 0.29f);
    }
   
    //получить скрипт рендера мороженого по идентификатору
    public object f_GetRenderers(int _index) {
        // Index layout: 0 vase back, 1 vase front, 2 balls, 3 jams, 4 to 6 topping rows, 7 to 9
        // decoration rows. This is the same key layout f_ResetRenderers reads from
        // mc_nullStateObjects. Indices 0 and 1 return a single SpriteRenderer, 2 to 9 return an
        // array and anything else returns null, so callers must cast according to the index.
        if (_index == 0) {
            return mh_vaseBack;
        }
        if (_index == 1) {
            return mh_vaseFront;
        }
        if (_index == 2) {
            return mmh_iceBall;
        }
        if (_index == 3) {
            return mmh_jam;
        }
        if (_index == 4) {
            return mmh_topping_1;
        }
        if (_index == 5) {
            return mmh_topping_2;
        }
        if (_index == 6) {
            return mmh_topping_3;
        }
        if (_index == 7) {
            return mmh_decoration_1;
        }
        if (_index == 8) {
            return mmh_decoration_2;
        }
        if (_index == 9) {
            return mmh_decoration_3;
        }
        return null;
    }

    //установить номер контейнера мороженого
    public void f_SetBoxNumber(int _number) {
        // Any int is stored. Only -1 carries a meaning here, as the unset value that
        // f_ResetBoxNumber restores.
        m_iceBox = _number;
    }

    //сбросить номер контейнера мороженого
    public void f_ResetBoxNumber() {
        m_iceBox = -1;
    }
    
    //получить номер контейнера мороженого
    public int f_GetBoxNumber() {
        return m_iceBox;
    }

    //мороженое на контейнере
    public void f_SetIceCreamPreview(Dictionary<int, object> _dict, int _levelNumber) {
        // Expected _dict layout: key 0 is an int vase index, 1 an int[] of ball sprite indices, 2
        // an int[] of jam indices, 3 a List<Toppings> and 4 a List<Decorations>. A value of the
        // wrong type at any of these keys throws InvalidCastException.
        mh_vaseBack.sprite = mm_vase_back[(int)_dict[0]];
        mh_vaseFront.sprite = mm_vase_front[(int)_dict[0]];

        // The count is fixed at three. mmh_iceBall and mmh_jam therefore need at least three
        // renderers, and the arrays at keys 1 and 2 need at least three entries.
        for (int i = 0; i < 3; i++) {
            mmh_iceBall[i].sprite = mm_bases[((int[])_dict[1])[i]];
            mmh_jam[i].sprite = mm_jams[((int[])_dict[2])[i]];
        }

        // Only the third topping row is filled. The list must hold an entry for every renderer in
        // mmh_topping_3, and each entry gives a type key (m_idType) and a variant index
        // (m_idTopping) into md_iceCreamToppings.
        for (int i = 0; i < mmh_topping_3.Length; i++) {
            mmh_topping_3[i].sprite = md_iceCreamToppings[((List <Toppings>) _dict[3])[i].m_idType][((List<Toppings>)_dict[3])[i].m_idTopping];
        }

        // Decorations follow the same rule: the list at key 4 must cover every renderer in
        // mmh_decoration_3.
        for (int i = 0; i < mmh_decoration_3.Length; i++) {
            mmh_decoration_3[i].sprite = md_iceCreamDecorations[((List<Decorations>)_dict[4])[i].m_idType][((List<Decorations>)_dict[4])[i].m_idDecoration];
        }

        // The preview sets its sprites at once, with no coroutine, so unlike the table steps it
        // never touches the order-filling flag before starting the helper count for ice cream.
        mc_Helper.f_StartCount((int)C_Enums.OrderType.E_IceCream, -1);
    }

    //мороженое на столике
    public void f_SetIceCreamTable(int _levelNumber, int _step, int _elementType) {
        // Step map: 1 is the vase, 2 to 4 are balls 0 to 2, 5 to 7 are jams 0 to 2, 8 and 9 are
        // toppings, and 10 to 12 are decorations. _elementType is the sprite or type index for
        // that step. An unlisted step sets nothing but still reaches f_Waiting below.
        switch (_step) {
            case 1:
                mh_vaseBack.sprite = mm_vase_back[_elementType];
                mh_vaseFront.sprite = mm_vase_front[_elementType];
                f_SetVase();
                break;
            case 2:
                // The spoon is hidden here. ballAnimation shows it again and places it at its
                // start point within the same frame.
                mh_objSpoon.SetActive(false);
                mmh_iceBall[0].sprite = mm_bases[_elementType];
                f_SetBall(0);
                break;
            case 3:
                mh_objSpoon.SetActive(false);
                mmh_iceBall[1].sprite = mm_bases[_elementType];
                f_SetBall(1);
                break;
            case 4:
                mh_objSpoon.SetActive(false);
                mmh_iceBall[2].sprite = mm_bases[_elementType];
                f_SetBall(2);
                break;
            case 5:
                // The sprite is set before f_SetJam, whose coroutine then grows this renderer from
                // a flat scale so the jam appears to pour in.
                mmh_jam[0].sprite = mm_jams[_elementType];
                f_SetJam(_levelNumber, _step, _elementType);
                break;
            case 6:
                mmh_jam[1].sprite = mm_jams[_elementType];
                f_SetJam(_levelNumber, _step, _elementType);
                break;
            case 7:
                mmh_jam[2].sprite = mm_jams[_elementType];
                f_SetJam(_levelNumber, _step, _elementType);
                break;
            case 8:
                // Step 8 fills the even-indexed topping renderers and step 9 the odd ones, each
                // with a random variant 0 to 4 of the same type. With six renderers, for example,
                // step 8 sets 0, 2 and 4 and step 9 sets 1, 3 and 5. toppingAnimation uses the
                // same split.
                for (int i = 0; i < mmh_topping_3.Length; i = i + 2) {
                    mmh_topping_3[i].sprite = md_iceCreamToppings[_elementType][Random.Range(0, 5)];
                }
                f_SetTopping(_levelNumber, _step, _elementType);
                break;
            case 9:
                for (int i = 1; i < mmh_topping_3.Length; i = i + 2) {
                    mmh_topping_3[i].sprite = md_iceCreamToppings[_elementType][Random.Range(0, 5)];
                }
                f_SetTopping(_levelNumber, _step, _elementType);
                break;
            case 10:
                // Decoration steps use only the third row. f_SetDecoration(3, n) animates renderer
                // n, and for n = 2 it later sets the order item state.
                mmh_decoration_3[0].sprite = md_iceCreamDecorations[_elementType][Random.Range(0, 3)];
                f_SetDecoration(3, 0);
                break;
            case 11:
                mmh_decoration_3[1].sprite = md_iceCreamDecorations[_elementType][Random.Range(0, 3)];
                f_SetDecoration(3, 1);
                break;
            case 12:
                mmh_decoration_3[2].sprite = md_iceCreamDecorations[_elementType][Random.Range(0, 3)];
                f_SetDecoration(3, 2);

                // Last step. After the final decoration starts, the table and tray plates are
                // cleared and the client moves to its end-of-table state. The timer stops only
                // once the level reports every client as done.
                mc_Client.f_ClearTable();
                mc_TrayPlates.f_TurnOffPlates();

                mc_Client.f_SetEndTable();
                if (mc_GameLevel.f_CheckClientsCompleted()) {
                    //все клиенты обслужены
                    mc_Timer.f_StopTimer();
                }
                break;
        }

        // This runs for every step, including 12, so tray plates are scheduled two seconds after
        // any step.
        f_Waiting(_levelNumber, _step);
    }

    public void f_Waiting(int _levelNumber, int _step) {
        // The arguments are boxed into an object array because StartCoroutine by name takes a
        // single object parameter.
        object[] parms = new object[] { _levelNumber, _step };

        StartCoroutine("waitForIceCream", parms);
    }

    IEnumerator waitForIceCream(object[] parms) {
        // The tray filling flag is raised at once. The plates for the given level and step are set
        // after a two-second pause, and nothing here lowers the flag again.
        C_GameLevel.f_SetTrayFillingState(true);
        yield return new WaitForSeconds(2);
        mc_TrayPlates.f_SetPlates((int)C_Enums.OrderType.E_IceCream, (int)parms[0], (int)parms[1]);
    }

    // сбросить мороженое на столике
    public void f_ResetIceCream() {
        // Clears every sprite but leaves renderer positions and scales as they are; only the root
        // scale is restored at the end.
        Vector3 scaleFrom = new Vector3(1, 1, 1);

        mh_vaseBack.sprite = null;
        mh_vaseFront.sprite = null;

        // mmh_jam must be at least as long as mmh_iceBall, because both are indexed by the same
        // loop counter.
        for (int i = 0; i < mmh_iceBall.Length; i++) {
            mmh_iceBall[i].sprite = null;
            mmh_jam[i].sprite = null;
        }

        for (int i = 0; i < mmh_topping_1.Length; i++) {
            mmh_topping_1[i].sprite = null;
        }
        for (int i = 0; i < mmh_topping_2.Length; i++) {
            mmh_topping_2[i].sprite = null;
        }
        for (int i = 0; i < mmh_topping_3.Length; i++) {
            mmh_topping_3[i].sprite = null;
        }

        for (int i = 0; i < mmh_decoration_1.Length; i++) {
            mmh_decoration_1[i].sprite = null;
        }
        for (int i = 0; i < mmh_decoration_2.Length; i++) {
            mmh_decoration_2[i].sprite = null;
        }
        for (int i = 0; i < mmh_decoration_3.Length; i++) {
            mmh_decoration_3[i].sprite = null;
        }

        // This also lowers the order-filling flag, hides the spoon and returns the plates and line
        // to their rest values.
        f_ResetFilling();

        // The root scale goes back to one, whatever changed it.
        if (gameObject.transform.localScale != scaleFrom) {
            gameObject.transform.localScale = scaleFrom;
        }
    }

    // сбросоить ресеверы мороженого
    public void f_ResetRenderers() {
        // Swaps in the renderer set supplied by mc_nullStateObjects, using the same 0 to 9 key
        // layout as f_GetRenderers. Later sprite writes then go to those renderers.
        Dictionary<int, object> lDict = mc_nullStateObjects.f_GetIceCream();

        mh_vaseBack = (SpriteRenderer)lDict[0];
        mh_vaseFront = (SpriteRenderer)lDict[1];
        mmh_iceBall = (SpriteRenderer[])lDict[2];

        // The ball renderers are zeroed after the swap, so the new set is what gets reset. This is
        // the local zero that ballAnimation lowers each ball onto.
        for (int i = 0; i < mmh_iceBall.Length; i++) {
            mmh_iceBall[i].transform.localPosition = Vector3.zero;
        }

        mmh_jam = (SpriteRenderer[])lDict[3];
        mmh_topping_1 = (SpriteRenderer[])lDict[4];
        mmh_topping_2 = (SpriteRenderer[])lDict[5];
        mmh_topping_3 = (SpriteRenderer[])lDict[6];
        mmh_decoration_1 = (SpriteRenderer[])lDict[7];
        mmh_decoration_2 = (SpriteRenderer[])lDict[8];
        mmh_decoration_3 = (SpriteRenderer[])lDict[9];
    }

    // сбросоить мороженое на анимации столика
    public void f_ResetFilling() {
        // Rest state for every helper the animations use. Each animation coroutine ends by calling
        // this, which is also what lowers the order-filling flag its starter raised.
        C_GameLevel.f_SetOrderFillingState(false);
        mh_objFilling.color = new Color(mh_objFilling.color.r, mh_objFilling.color.g, mh_objFilling.color.b, 1f);
        mh_objFilling.sprite = null;
        // The filling uses its world position, while the plates below use local positions. Z is
        // kept in every case, so draw depth does not change.
        mh_objFilling.transform.position = new Vector3(0, 0, mh_objFilling.transform.position.z);

        mh_emptyPlate.color = new Color(mh_emptyPlate.color.r, mh_emptyPlate.color.g, mh_emptyPlate.color.b, 1f);
        mh_emptyPlate.sprite = null;
        mh_emptyPlate.transform.localScale = Vector3.one;
        mh_emptyPlate.transform.localPosition = new Vector3(0, 0, mh_emptyPlate.transform.localPosition.z);

        // The line's rest point (0, -0.09) equals startPosLine in jamAnimation. The empty plate
        // colour set above is overwritten here with opaque white, dropping any tint.
        mh_objJamPlate.sprite = null;
        mh_objJamPlate.color = new Color(1f, 1f, 1f, 1f);
        mh_emptyPlate.color = new Color(1f, 1f, 1f, 1f);
        mh_objJamPlate.transform.localScale = Vector3.one;
        mh_objJamPlate.transform.localPosition = new Vector3(0f, -0.09f, mh_objJamPlate.transform.localPosition.z);

        mh_objSpoon.SetActive(false);
        mh_objSpoon.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));

        // includeInactive true reaches spoon children even while the spoon is hidden, undoing the
        // fade that ballAnimation applies.
        foreach (SpriteRenderer sprend in mh_objSpoon.GetComponentsInChildren<SpriteRenderer>(true)) {
            sprend.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    //установка топинга мороженого
    public void f_SetTopping(int _levelNumber, int _step, int _elementType) {
        // The flag raised here is lowered by toppingAnimation through f_ResetFilling when it
        // finishes.
        C_GameLevel.f_SetOrderFillingState(true);
        object[] parms = new object[] { _levelNumber, _step, _elementType };

        StartCoroutine("toppingAnimation", parms);
    }
     
    //анимация топинга мороженого
    IEnumerator toppingAnimation(object[] parms) {
        // firstItem and stepItem pick which renderers animate. Step 8 starts at 0 and step 9 at 1,
        // both with stride 2, matching the sprite split in f_SetIceCreamTable. For any other step
        // firstItem stays 0 and no plate sprite is set.
        int firstItem = 0;
        int stepItem = 1;

        float _step = 0f;

        // начальный паринг тарелки
        Vector3 startScalePlate = Vector3.one;
        // The plate stretches to 1.175 on Y while the toppings drop, then shrinks back and fades
        // out.
        Vector3 endScalePlate = new Vector3(startScalePlate.x, startScalePlate.y + 0.175f, startScalePlate.z);

        // начальный паринг топиков
        Vector3 startScaleToppings = Vector3.zero;
        Vector3 endScaleToppings = Vector3.one;

        // массив позиций всех топиков
        Vector3[] startPos = new Vector3[mmh_topping_3.Length];
        Vector3[] endPos = new Vector3[mmh_topping_3.Length];

        if ((int)parms[1] == 8) {
            firstItem = 0;
            mh_emptyPlate.sprite = mm_toppingsPlates[(int)parms[2]];
        }
        else if ((int)parms[1] == 9) {
            firstItem = 1;
            mh_emptyPlate.sprite = mm_toppingsPlates[(int)parms[2]];
        }
        stepItem = 2;

        // Targets come from the renderers' current local positions, so the renderers must be at
        // rest when this starts. Start points are random: within 0.075 of 0 on X and between 0.2
        // and 0.3 on Y, keeping Z.
        for (int i = 0; i < mmh_topping_3.Length; i++) {
            endPos[i] = mmh_topping_3[i].transform.localPosition;
            startPos[i] = new Vector3(Random.Range(-0.075f, 0.075f), 0.25f + Random.Range(-0.05f, 0.05f), endPos[i].z);
        }
        // Only the chosen half is moved and shrunk to zero, so the renderers filled by the other
        // step keep their place and size.
        for (int i = firstItem; i < mmh_topping_3.Length; i = i + stepItem) {
            mmh_topping_3[i].transform.localPosition = startPos[i];
            mmh_topping_3[i].transform.localScale = startScaleToppings;
        }

        yield return new WaitForSeconds(0.5f);
        
        // анимация массива топиков
        while (_step < 1) {
            for (int i = firstItem; i < mmh_topping_3.Length; i = i + stepItem) {
                mmh_topping_3[i].transform.localPosition = Vector3.Lerp(startPos[i], endPos[i], _step);
                mmh_topping_3[i].transform.localScale = Vector3.Lerp(startScaleToppings, endScaleToppings, _step);
            }
            mh_emptyPlate.transform.localScale = Vector3.Lerp(startScalePlate, endScalePlate, _step);
            // A rate of 2 per second makes the drop last about half a second at any frame rate.
            _step += Time.deltaTime * 2f;
            yield return null;
        }
        // Snaps to the exact end values, because the loop exits with its last Lerp taken at a
        // _step below 1.
        for (int i = firstItem; i < mmh_topping_3.Length; i = i + stepItem) {
            mmh_topping_3[i].transform.localPosition = endPos[i];
            mmh_topping_3[i].transform.localScale = endScaleToppings;
        }
        C_Audio.f_PlayFX(9);
        _step = 0f;
        yield return new WaitForSeconds(0.5f);

        // анимация сброса тарелки
        while (_step < 1) {
            mh_emptyPlate.transform.localScale = Vector3.Lerp(endScalePlate, startScalePlate, _step);
            // Alpha falls from 1 to 0 while the scale returns to one, over about 0.5 s.
            mh_emptyPlate.color = new Color(1f, 1f, 1f, 1f - _step);
            _step += Time.deltaTime * 2f;
            yield return null;
        }
        mh_emptyPlate.transform.localScale = startScalePlate;
        mh_emptyPlate.color = new Color(1f, 1f, 1f, 0f);
        // f_ResetFilling then leaves the plate opaque white with no sprite, ready for the next
        // step.
        f_ResetFilling();
        yield return null;
    }

    //установка основы мороженого
    public void f_SetVase() {
        C_GameLevel.f_SetOrderFillingState(true);
        StartCoroutine("vaseAnimation");
    }

    //анимация основы мороженого
    IEnumerator vaseAnimation() {
        float _step = 0f;

        // Both halves start 0.1 above their current local position and drop back to it, so the
        // current positions act as the rest positions. After a 0.5 s pause, a rate of 4 gives a
        // drop of about 0.25 s.
        Vector3 endPositionFront = mh_vaseFront.transform.localPosition;
        Vector3 startPositionFront = new Vector3(mh_vaseFront.transform.localPosition.x, mh_vaseFront.transform.localPosition.y + 0.1f, mh_vaseFront.transform.localPosition.z);

        Vector3 endPositionBack = mh_vaseBack.transform.localPosition;
        Vector3 startPositionBack = new Vector3(mh_vaseBack.transform.localPosition.x, mh_vaseBack.transform.localPosition.y + 0.1f, mh_vaseBack.transform.localPosition.z);

        mh_vaseFront.transform.localPosition = startPositionFront;
        mh_vaseBack.transform.localPosition = startPositionBack;

        yield return new WaitForSeconds(0.5f);

        while (_step < 1) {
            mh_vaseFront.transform.localPosition = Vector3.Lerp(startPositionFront, endPositionFront, _step);
            mh_vaseBack.transform.localPosition = Vector3.Lerp(startPositionBack, endPositionBack, _step);
            _step += Time.deltaTime * 4f;
            yield return null;
        }

        mh_vaseFront.transform.localPosition = endPositionFront;
        mh_vaseBack.transform.localPosition = endPositionBack;
        C_Audio.f_PlayFX(9);
        f_ResetFilling();
    }

    //установка шарика базы мороженого
    public void f_SetBall(int _number) {
        C_GameLevel.f_SetOrderFillingState(true);
        // The collection initializer boxes the int ball index for StartCoroutine by name.
        object[] parms = { _number };

        StartCoroutine("ballAnimation", parms);
    }

    //анимация шарика мороженого
    IEnumerator ballAnimation(object[] parms) {
        float _step = 0f;

        // цвета для плавного исчезновения спрайта
        Color alphaZero = new Color(1f, 1f, 1f, 0f);
        Color alphaOne = new Color(1f, 1f, 1f, 1f);

        // позиция назначения шарика
        Vector3 endBallPosLoc = Vector3.zero;
        // The ball's local position starts 0.275 above zero and settles at zero.
        Vector3 startBallPosLoc = new Vector3(endBallPosLoc.x, endBallPosLoc.y + 0.275f, endBallPosLoc.z);

        // мировая позиция назначения шарика
        Vector3 endBallPosWorld = mmh_iceBall[(int)parms[0]].transform.position;
        // The raised world point, 0.275 higher, anchors the spoon. For a ball at world (0, 1, -4)
        // this gives (0, 1.275, -4), and the spoon then starts at (0.36, 1.315, -3.9).
        Vector3 startBallPosWorld = new Vector3(endBallPosWorld.x, endBallPosWorld.y + 0.275f, endBallPosWorld.z);

        // начальный и конечный скелы третьего мороженного
        Vector3 scaleBallFrom = new Vector3(1f, 1f, 1f);
        Vector3 scaleBallTo = new Vector3(1.25f, 1.25f, 1f);

        // стартовые позиции мороженой и ложки
        Vector3 startSpoonPos = new Vector3(startBallPosWorld.x + 0.36f, startBallPosWorld.y + 0.04f, startBallPosWorld.z + 0.1f);
        Vector3 startSpoonRot = new Vector3(0f, 0f, 0f);
        Vector3 endSpoonRot = new Vector3(0f, 0f, 25f);

        mmh_iceBall[(int)parms[0]].transform.localPosition = startBallPosLoc;

        if ((int)parms[0] == 3) {
            mmh_iceBall[(int)parms[0]].transform.localScale = scaleBallFrom;
        }

        // The third spoon renderer is emptied before the spoon is shown.
        mh_SpoonRenderers[2].sprite = null;
        mh_objSpoon.SetActive(true);

        // The spoon is positioned in the same frame it is activated, so it is first drawn at its
        // start point.
        mh_objSpoon.transform.position = startSpoonPos;

        yield return new WaitForSeconds(0.5f);

        _step = 0f;
        while (_step < 1) {
            // Curve values are offsets added to the fixed start rather than to the previous frame,
            // so animX and animY fully set the path over progress 0 to 1. Z keeps the spoon's
            // current depth.
            mh_objSpoon.transform.position = new Vector3(
                startSpoonPos.x + animX.Evaluate(_step),
                startSpoonPos.y + animY.Evaluate(_step),
                mh_objSpoon.transform.position.z
            );
            mh_objSpoon.transform.localRotation = Quaternion.Euler(
                startSpoonRot.x,
                startSpoonRot.y,
                startSpoonRot.z + animRot.Evaluate(_step) * 44f
            );

            _step += Time.deltaTime * 2f;

            yield return null;
        }

        // Second phase: the ball slides down from 0.275 above while the spoon renderers fade to
        // transparent, both over about 0.5 s.
        _step = 0f;
        C_Audio.f_PlayFX(10);
        // анимация появления шарика мороженого
        while (_step < 1) {
            mmh_iceBall[(int)parms[0]].transform.localPosition = Vector3.Lerp(startBallPosLoc, endBallPosLoc, _step);
            // Without includeInactive this reaches only active children. f_ResetFilling later
            // restores all of them, inactive ones included.
            foreach (SpriteRenderer sprend in mh_objSpoon.GetComponentsInChildren<SpriteRenderer>()) {
                sprend.color = Color.Lerp(alphaOne, alphaZero, _step);
            }
            _step += Time.deltaTime * 2f;
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        // The spoon is hidden and its rotation cleared. The ball snaps to local zero because the
        // last Lerp stopped short of it.
        mh_objSpoon.SetActive(false);
        mh_objSpoon.transform.localRotation = Quaternion.Euler(startSpoonRot);
        mh_SpoonRenderers[0].color = new Color(1f, 1f, 1f, 1f);
        mh_SpoonRenderers[1].color = new Color(1f, 1f, 1f, 1f);
        mmh_iceBall[(int)parms[0]].transform.localPosition = Vector3.zero;
        f_ResetFilling();
    }

    // получить спрайт мороженого
    public Sprite f_GetBallSprite(int _ball) {
        // _ball is a ball sprite index, as used by table steps 2 to 4.
        return mm_bases[_ball];
    }

    //установка декораций
    public void f_SetDecoration(int _element, int _number) {
        C_GameLevel.f_SetOrderFillingState(true);
        // _element picks the row (1 to 3) and _number the renderer in it. f_SetIceCreamTable only
        // passes row 3.
        object[] parms = new object[] { _element, _number };

        StartCoroutine("decorAnimation", parms);
    }

    //анимация декораций
    IEnumerator decorAnimation(object[] parms) {
        SpriteRenderer _spriteDec = new SpriteRenderer();

        float _step = 0f;

        // The branches use one renderer from row 1, two from row 2 and three from row 3.
        if ((int)parms[0] == 1) {
            _spriteDec = mmh_decoration_1[0];
        }
        else if ((int)parms[0] == 2) {
            if ((int)parms[1] == 0) {
                _spriteDec = mmh_decoration_2[0];
            }
            else if ((int)parms[1] == 1) {
                _spriteDec = mmh_decoration_2[1];
            }
        }
        else if ((int)parms[0] == 3) {
            if ((int)parms[1] == 0) {
                _spriteDec = mmh_decoration_3[0];
            }
            else if ((int)parms[1] == 1) {
                _spriteDec = mmh_decoration_3[1];
            }
            else if ((int)parms[1] == 2) {
                _spriteDec = mmh_decoration_3[2];
            }
        }

        // The sound plays first. After a 0.5 s pause the decoration drops 0.1 onto its current
        // local position, and a rate of 4 gives about 0.25 s.
        Vector3 endPosition = _spriteDec.transform.localPosition;
        Vector3 startPosition = new Vector3(_spriteDec.transform.localPosition.x, _spriteDec.transform.localPosition.y + 0.1f, _spriteDec.transform.localPosition.z);

        _spriteDec.transform.localPosition = startPosition;

        C_Audio.f_PlayFX(9);
        yield return new WaitForSeconds(0.5f);

        while (_step < 1) {
            _spriteDec.transform.localPosition = Vector3.Lerp(startPosition, endPosition, _step);
            _step += Time.deltaTime * 4f;
            yield return null;
        }

        _spriteDec.transform.localPosition = endPosition;

        // The flag is lowered before the extra pause, so the order item update below comes half a
        // second after the ice cream is free again.
        f_ResetFilling();

        yield return new WaitForSeconds(0.5f);

        // Only the last renderer of each row calls C_OrderItem.f_SetState(true): row 1 index 0,
        // row 2 index 1, row 3 index 2. Among the table steps, only step 12 reaches it.
        if ((int)parms[0] == 1 || ((int)parms[0] == 2 && (int)parms[1] == 1) || ((int)parms[0] == 3 && (int)parms[1] == 2)) {
            C_OrderItem.f_SetState(true);
        }
    }  

    //установка джемов
    public void f_SetJam(int _levelNumber, int _step, int _elementType) {
        C_GameLevel.f_SetOrderFillingState(true);
        object[] parms = new object[] { _levelNumber, _step, _elementType };

        StartCoroutine("jamAnimation", parms);
    }

    //анимация джемов
    IEnumerator jamAnimation(object[] parms) {
        // _jam is the jam renderer index taken from the step: 5 gives 0, 6 gives 1 and 7 gives 2.
        // A step outside 5 to 7 leaves it at 0 and skips the plate offset and the line tint.
        int _jam = 0;
        int _item = 0;

        //тарелка
        Vector3 scaleFromPlate = Vector3.one;
        Vector3 scaleToPlate = new Vector3(1f, 1.25f, 1f);
        Vector3 startPosPlate = new Vector3(0f, 0f, mh_emptyPlate.transform.localPosition.z);

        //линия
        Vector3 startLineScale = new Vector3(1, 0f, 1f);
        Vector3 endLineScale = new Vector3(1, 1f, 1f);
        // The line's rest point equals the one f_ResetFilling sets. At the end of the pour the
        // line sinks 0.075 lower while it shrinks.
        Vector3 startPosLine = new Vector3(0f, -0.09f, mh_objJamPlate.transform.localPosition.z);
        Vector3 endPosLine = new Vector3(startPosLine.x, startPosLine.y - 0.075f, startPosLine.z);

        float _step = 0f;

        //джемы
        Vector3 scaleFromJam = new Vector3(0.36f, 0f, 1f);
        Vector3 scaleToJam = new Vector3(1.0f, 1.0f, 1f);
        Vector3 startPosJam = mh_objFilling.transform.position;
        Vector3 endPosJam = new Vector3(startPosJam.x, startPosJam.y + 0.3f, startPosJam.z); 

        switch ((int)parms[1]) {
            case 5:
                _item = _jam = 0;
                // The plate sits 0.1 left for the first jam, 0.1 right for the second and 0.05
                // lower in the centre for the third, each measured from local (0, 0).
                mh_emptyPlate.transform.localPosition = new Vector3(
                    startPosPlate.x - 0.1f,
                    startPosPlate.y - 0.01f,
                    startPosPlate.z
                );
                mh_objJamPlate.color = mm_jamLinesColors[(int)parms[2]];
                break;
            case 6:
                _item = _jam = 1;
                mh_emptyPlate.transform.localPosition = new Vector3(
                    startPosPlate.x + 0.1f,
                    startPosPlate.y - 0.01f,
                    startPosPlate.z
                );
                mh_objJamPlate.color = mm_jamLinesColors[(int)parms[2]];
                break;
            case 7:
                _item = _jam = 2;
                mh_emptyPlate.transform.localPosition = new Vector3(
                    startPosPlate.x,
                    startPosPlate.y - 0.05f,
                    startPosPlate.z
                );
                mh_objJamPlate.color = mm_jamLinesColors[(int)parms[2]];
                break;
        }
        // The plate sprite and the line colour both use the jam type, so mm_jamsPlates needs an
        // entry for every type.
        mh_emptyPlate.sprite = mm_jamsPlates[(int)parms[2]];
        mmh_jam[_jam].transform.localScale = scaleFromJam;

        yield return new WaitForSeconds(0.5f);

        // анимация появления тарелки джема
        while (_step < 1) {
            mh_emptyPlate.transform.localScale = Vector3.Lerp(scaleFromPlate, scaleToPlate, _step);
            _step += Time.deltaTime * 2f;
            yield return null;
        }
        mh_emptyPlate.transform.localScale = scaleToPlate;
        _step = 0f;

        // The line grows from zero height only after the plate stretch has finished. Each phase
        // lasts about 0.5 s.
        mh_objJamPlate.transform.localScale = startLineScale;
        mh_objJamPlate.sprite = mm_jamLines[1];

        // анимация линии перелива джемов
        while (_step < 1) {
            mh_objJamPlate.transform.localScale = Vector3.Lerp(startLineScale, endLineScale, _step);
            _step += Time.deltaTime * 2f;
            yield return null;
        }
        mh_objJamPlate.transform.localScale = endLineScale;

        _step = 0f;
        float _stepAdd = 0f;

        // lineAnimation swaps line frames every 0.1 s and keeps restarting itself until it is
        // stopped by name below.
        StartCoroutine("lineAnimation");
        bool isLineActive = true;
        C_Audio.f_PlayFX(17);

        // анияация появления джема
        while (_step < 1) {
            mmh_jam[_jam].transform.localScale = Vector3.Lerp(scaleFromJam, scaleToJam, _step);
            // This loop advances at rate 1, so it lasts about 1 s. The first frame past 0.5 stops
            // the frame cycling and resets the line. Later frames shrink and lower the line with
            // _stepAdd, which runs twice as fast as _step, so the remaining half of the pour takes
            // it most of the way to 1.
            if (isLineActive && _step > 0.5f) {
                isLineActive = false;
                StopCoroutine("lineAnimation");

                // анимация спуска линии в тарелку
                mh_objJamPlate.sprite = mm_jamLines[1];
                mh_objJamPlate.transform.localPosition = startPosLine;
                mh_objJamPlate.transform.localScale = endLineScale;
            }
            else if (!isLineActive && _step > 0.5f) {
                mh_objJamPlate.transform.localScale = Vector3.Lerp(endLineScale, startLineScale, _stepAdd);
                mh_objJamPlate.transform.localPosition = Vector3.Lerp(startPosLine, endPosLine, _stepAdd);
                _stepAdd += Time.deltaTime * 2f;
            }
            _step += Time.deltaTime;
            yield return null;
        }

        // The line is hidden and parked at its rest point and full scale, ready for the next jam.
        mh_objJamPlate.sprite = null;
        mh_objJamPlate.transform.localPosition = startPosLine;
        mh_objJamPlate.transform.localScale = endLineScale;

        mmh_jam[_jam].transform.localScale = scaleToJam;

        _step = 0f;
        // анимация исчезновения джема
        while (_step < 1) {
            // The plate shrinks back to scale one and fades to alpha 0 over about 0.5 s.
            mh_emptyPlate.transform.localScale = Vector3.Lerp(scaleToPlate, scaleFromPlate, _step);
            mh_emptyPlate.color = new Color(1f, 1f, 1f, 1f - _step);
            _step += Time.deltaTime * 2f;
            yield return null;
        }

        mh_emptyPlate.transform.localScale = scaleFromPlate;
        mh_emptyPlate.color = new Color(1f, 1f, 1f, 0f);

        f_ResetFilling();
    }

    IEnumerator lineAnimation() {
        // Cycles frames 1, 2, 0 with 0.1 s waits. _step gains only one frame's deltaTime per wait,
        // so a pass runs for about 0.1 s times the frame rate, for example roughly 6 s at 60 fps,
        // before it starts a fresh copy of itself.
        int spriteNumber = 1;
        float _step = 0f;

        while (_step < 1) {
            mh_objJamPlate.sprite = mm_jamLines[spriteNumber];
            if (spriteNumber < 2) {
                spriteNumber++;
            }
            else {
                spriteNumber = 0;
            }
            _step += Time.deltaTime;
            yield return new WaitForSeconds(0.1f);
        }
        // The new copy keeps the same name, so StopCoroutine("lineAnimation") in jamAnimation
        // still ends the cycle.
        StartCoroutine("lineAnimation");
    }

    public void f_FollowPoint() {
        // Places the whole ice cream at the pointer's world X and Y, 0.1 higher, at a fixed Z of
        // -4.5. No state is kept, so the object moves only on frames when this is called.
        gameObject.transform.position = new Vector3(
            Camera.main.ScreenToWorldPoint(Input.mousePosition).x, 
            Camera.main.ScreenToWorldPoint(Input.mousePosition).y + 0.1f, 
            -4.5f
        );
    }

    public void f_FollowSpoonPoint() {
        // Spoon counterpart, with no Y offset and a fixed Z of -4.7.
        mh_objSpoon.transform.position = new Vector3(
            Camera.main.ScreenToWorldPoint(Input.mousePosition).x, 
            Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 
            -4.7f
        );
    }

    //анимация перетаскивания готового мороженого на стол клиенту
    public void f_LandToClient() {
        C_GameLevel.f_SetOrderFillingState(true);
        StartCoroutine("landingAnimation");
    }

    //анимация перетаскивания готового мороженого на стол клиенту
    IEnumerator landingAnimation() {
        float _step = 0f;

        // Lands 0.2 right of and 0.1 above the client's hands position. It drops from 0.25 higher
        // after a 0.5 s pause and takes about 0.5 s.
        Vector3 endPos = new Vector3(
            mc_Client.f_GetHandsPosition().x + 0.2f,
            mc_Client.f_GetHandsPosition().y + 0.1f,
            mc_Client.f_GetHandsPosition().z
        );
        Vector3 startPos = new Vector3(endPos.x, endPos.y + 0.25f, endPos.z);
        gameObject.transform.position = startPos;
        yield return new WaitForSeconds(0.5f);
        while (_step < 1) {
            gameObject.transform.position = Vector3.Lerp(startPos, endPos, _step);
            _step += Time.deltaTime * 2f;
            yield return null;
        }
        gameObject.transform.position = endPos;
        // The flag is lowered before the client is sent off with f_GoOut(true).
        f_ResetFilling();
        mc_Client.f_GoOut(true);
    }

    // получить позицию мороженного
    public Vector3 f_GetIceCreamPosition() {
        // Returns the world position of the centre marker object, not of this object's root.
        return mh_objIceCreamCenter.transform.position;
    }
} // класс C_IceCream закрыт
