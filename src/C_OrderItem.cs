/*
 * Builds a random dish order and shows it as a preview. f_SetOrder picks the dish, at random for
 * Dradetec, and f_MakeOrder fills the static md_OrderItem with numbered parts. f_SwitchMode then
 * turns on only that dish's preview object, resets it and hands it the order. The order, mode and
 * completion flag are static, so every caller shares one current order. Toppings and Decorations
 * pair a type id with an item id inside that order.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Pairs a topping type with a topping id within that type. Each order's topping list holds six of
/// these.
/// </summary>
public class Toppings 
{
    public int m_idType;
    public int m_idTopping;

    public Toppings(int _id_type, int _id_top)
    {
        m_idType = _id_type;
        m_idTopping = _id_top;
    }
}

/// <summary>
/// The same pairing for decorations, used only in ice-cream orders.
/// </summary>
public class Decorations
{
    public int m_idType;
    public int m_idDecoration;

    public Decorations(int _id_type, int _id_dec)
    {
        m_idType = _id_type;
        m_idDecoration = _id_dec;
    }
}

public class C_OrderItem : MonoBehaviour
{
    public static C_OrderItem mc_this;

    [SerializeField]
    public Transform[] mm_CakeTop_1;
    [SerializeField]
    public Transform[] mm_CakeDec_1;

    [SerializeField]
    public Transform[] mm_IceCreamTop_1;
    [SerializeField]
    public Transform[] mm_IceCreamTop_2;
    [SerializeField]
    public Transform[] mm_IceCreamTop_3;

    [SerializeField]
    public Transform[] mm_IceCreamDec_1;
    [SerializeField]
    public Transform[] mm_IceCreamDec_2;
    [SerializeField]
    public Transform[] mm_IceCreamDec_3;


    [SerializeField]
    private GameObject mh_objOrder_cake;
    [SerializeField]
    private GameObject mh_objOrder_cocktail;
    [SerializeField]
    private GameObject mh_objOrder_icecream;

    public static C_Enums.GameMode me_gameMode;
    public static int m_orderType;

    /// <summary>
    /// Keys 0 to 4 hold the parts of the current order. The value types differ by key and dish
    /// (int, int[], List&lt;Toppings&gt; or List&lt;Decorations&gt;), so readers must cast
    /// according to the dish.
    /// </summary>
    public static Dictionary<int, object> md_OrderItem = new Dictionary<int, object>();

    /// <summary>
    /// Completion flag shared by all instances, set and read through f_SetState and f_GetState.
    /// </summary>
    private static bool m_isCompleted = false;

    [SerializeField]
    public SpriteRenderer[] mmh_items = new SpriteRenderer[7];

    private Vector3[] mm_objOrdersLocalPositions = new Vector3[3];

    public void f_Init()
    {
        mc_this = this;
        mm_objOrdersLocalPositions[0] = mh_objOrder_cake.transform.localPosition;
        mm_objOrdersLocalPositions[1] = mh_objOrder_cocktail.transform.localPosition;
        mm_objOrdersLocalPositions[2] = mh_objOrder_icecream.transform.localPosition;
    }

    public static void f_SetState(bool _state)
    {
        m_isCompleted = _state;
    }

    public static bool f_GetState()
    {
        return m_isCompleted;
    }

    public static void f_MakeOrder(int _orderType, int _levelNumber)
    {
        // Clearing first makes each call replace the whole order, and an order type matching no
        // branch leaves the order empty.
        md_OrderItem.Clear();

        if (_orderType == (int)C_Enums.OrderType.E_Cake)
        {
            // Random.Range with int arguments excludes the upper bound, so each of these values
            // falls in 0 to 4.
            md_OrderItem.Add(0, Random.Range(0, 5)); // cake type

            md_OrderItem.Add(1, Random.Range(0, 5)); // cake size
            md_OrderItem.Add(2, Random.Range(0, 5)); // cream
            List<Toppings> _toppings = new List<Toppings>();


            // Picks two distinct topping types from 0 to 4 by removing random entries until two
            // remain, keeping ascending order. For example, removing index 1, then 3, then 0 from
            // [0,1,2,3,4] leaves [2,3].
            List<int> _types = new List<int>();
            for (int i = 0; i < 5; i++)
            {
                _types.Add(i);
            }
            do
            {
                _types.RemoveAt(Random.Range(0, _types.Count));
            }
            while (_types.Count > 2);

            int _firstType = _types[0];
            int _secondType = _types[1];


       
            // Adds three toppings per type, alternating first and second, for six in all. Topping
            // ids may repeat within a type.
            for (int i = 0; i < 3; i++)
            {
                _toppings.Add(new Toppings(_firstType, Random.Range(0, 5)));
                _toppings.Add(new Toppings(_secondType, Random.Range(0, 5)));

            }
            md_OrderItem.Add(3, _toppings); // toppings

            // Decoration choice in 0 to 6, two more options than the other cake parts.
            md_OrderItem.Add(4, Random.Range(0, 7)); // cake decorations
        }
        else if (_orderType == (int)C_Enums.OrderType.E_Cocktail)
        {
            md_OrderItem.Add(0, Random.Range(0, 5)); // cocktail type    
            md_OrderItem.Add(1, Random.Range(0, 5)); // glass size 

            // Ice choice in 0 to 5, one more option than the other cocktail parts.
            md_OrderItem.Add(2, Random.Range(0, 6)); // ice

            md_OrderItem.Add(3, Random.Range(0, 5)); // drink 1       
            md_OrderItem.Add(4, Random.Range(0, 5)); // drink 2               
        }
        else if (_orderType == (int)C_Enums.OrderType.E_IceCream)
        {
            md_OrderItem.Add(0, Random.Range(0, 5)); // icecream type

            List<Toppings> _toppings = new List<Toppings>();
            List<Decorations> _decorations = new List<Decorations>();
            List<int> _randomTypes = new List<int>();
            int _firstTop, _secondTop, _thirdTop;

            for (int i = 0; i < 5; i++)
            {
                _randomTypes.Add(i);
            }
            // Same removal pick as for cakes, but three distinct values from 0 to 4 remain, stored
            // as an int array.
            do
            {
                _randomTypes.RemoveAt(Random.Range(0, _randomTypes.Count));
            }
            while (_randomTypes.Count > 3);

            _firstTop = _randomTypes[0];
            _secondTop = _randomTypes[1];
            _thirdTop = _randomTypes[2];

            md_OrderItem.Add(1, new int[] { _firstTop, _secondTop, _thirdTop }); // toppings 1

            _randomTypes.Clear();


            for (int i = 0; i < 5; i++)
            {
                _randomTypes.Add(i);
            }
            do
            {
                _randomTypes.RemoveAt(Random.Range(0, _randomTypes.Count));
            }
            while (_randomTypes.Count > 3);

            _firstTop = _randomTypes[0];
            _secondTop = _randomTypes[1];
            _thirdTop = _randomTypes[2];

            md_OrderItem.Add(2, new int[] { _firstTop, _secondTop, _thirdTop }); // toppings 2

            _randomTypes.Clear();

            // Here the pool is 0 to 6 and three values remain, but only the first two become
            // topping types.
            for (int i = 0; i < 7; i++)
            {
                _randomTypes.Add(i);
            }
            do
            {
                _randomTypes.RemoveAt(Random.Range(0, _randomTypes.Count));
            }
            while (_randomTypes.Count > 3);
          

            int _firstType = _randomTypes[0];
            int _secondType = _randomTypes[1];

            // The same six alternating toppings as in the cake branch.
            for (int i = 0; i < 3; i++)
            {
                _toppings.Add(new Toppings(_firstType, Random.Range(0, 5)));
                _toppings.Add(new Toppings(_secondType, Random.Range(0, 5)));
            }
            md_OrderItem.Add(3, _toppings); // toppings 3


            _randomTypes.Clear();
    

            for (int i = 0; i < 5; i++)
            {
                _randomTypes.Add(i);
            }
            // Three distinct decoration types from 0 to 4, each with an item id in 0 to 2.
            do
            {
                _randomTypes.RemoveAt(Random.Range(0, _randomTypes.Count));
            }
            while (_randomTypes.Count > 3);
            int _firstDecType = _randomTypes[0];
            int _secondDecType = _randomTypes[1];
            int _thirdDecType = _randomTypes[2];

            _decorations.Add(new Decorations(_firstDecType, Random.Range(0, 3)));
            _decorations.Add(new Decorations(_secondDecType, Random.Range(0, 3)));
            _decorations.Add(new Decorations(_thirdDecType, Random.Range(0, 3)));

            md_OrderItem.Add(4, _decorations); // decorations
        }
    }

    public Dictionary<int, object> f_GetOrder()
    {
        return md_OrderItem;
    }

    /// <summary>
    /// For Dradetec, the order type is picked at random and returned so the caller knows which dish
    /// is active. It relies on Cake, Cocktail and IceCream casting to 0, 1 and 2.
    /// </summary>
    public int f_SetOrder(C_Enums.GameMode _gameMode, int _levelNumber)
    {

        if (_gameMode == C_Enums.GameMode.Dradetec)
        {
            int _newOrder = f_OrderRandom();

            f_MakeOrder(_newOrder, _levelNumber);
            f_SwitchMode((C_Enums.GameMode)_newOrder, _levelNumber);

            return _newOrder;
        }

        // For the other modes the mode value itself serves as the order type, so GameMode and
        // OrderType must share their numbers for Cake, Cocktail and IceCream.
        f_MakeOrder((int)_gameMode, _levelNumber);
        f_SwitchMode(_gameMode, _levelNumber);
        return (int)_gameMode;
    }

    private int f_OrderRandom()
    {
        // Returns 0, 1 or 2.
        return Random.Range(0, 3);
    }

    public void f_ResetOrder()
    {
        mh_objOrder_cake.GetComponent<C_Cake>().f_ResetCake();
        mh_objOrder_cocktail.GetComponent<C_Cocktail>().f_ResetCocktail();
        mh_objOrder_icecream.GetComponent<C_IceCream>().f_ResetIceCream();
    }

    private void f_SwitchMode(C_Enums.GameMode _gameMode, int _levelNumber)
    {
        // A mode with no case here changes no preview object.
        switch (_gameMode)
        {
            case C_Enums.GameMode.Cake:
                mh_objOrder_cake.SetActive(true);
                // The reset runs before the preview is set, so the preview starts from the reset
                // state.
                mh_objOrder_cake.GetComponent<C_Cake>().f_ResetCake();
                mh_objOrder_cake.GetComponent<C_Cake>().f_SetCakePreview(f_GetOrder());

                mh_objOrder_cocktail.SetActive(false);
                mh_objOrder_icecream.SetActive(false);
                break;


            case C_Enums.GameMode.Cocktail:
                mh_objOrder_cocktail.SetActive(true);
                mh_objOrder_cocktail.GetComponent<C_Cocktail>().f_ResetCocktail();
                mh_objOrder_cocktail.GetComponent<C_Cocktail>().f_SetCocktailPreview(f_GetOrder());

                mh_objOrder_cake.SetActive(false);
                mh_objOrder_icecream.SetActive(false);
                break;


            case C_Enums.GameMode.IceCream:
                mh_objOrder_icecream.SetActive(true);
                mh_objOrder_icecream.GetComponent<C_IceCream>().f_ResetIceCream();
                // Only the ice-cream preview also receives the level number.
                mh_objOrder_icecream.GetComponent<C_IceCream>().f_SetIceCreamPreview(f_GetOrder(), _levelNumber);

                mh_objOrder_cake.SetActive(false);
                mh_objOrder_cocktail.SetActive(false);
                break;
        }
    }

    public void f_HidePreview()
    {
        if (mh_objOrder_icecream.activeSelf || mh_objOrder_cocktail.activeSelf || mh_objOrder_icecream)
        {
            // All three previews are switched off together, whichever one was showing.
            mh_objOrder_cake.SetActive(false);
            mh_objOrder_cocktail.SetActive(false);
            mh_objOrder_icecream.SetActive(false);
        }
    }

    public SpriteRenderer f_GetItem(int _itemNumber)
    {
        // The index must lie within mmh_items, which starts with seven slots.
        return mmh_items[_itemNumber];
    }

    public void f_SetSpriteSize(SpriteRenderer _sprite, int _size)
    {
        // Scales x and y evenly by a whole number and keeps z at 1, so a size of 0 collapses the
        // sprite out of view.
        _sprite.transform.localScale = new Vector3(_size, _size, 1);
    }

}
