/*
 * Records the starting state of the dish objects so it can be read back later. It keeps each
 * part's renderers for the cake, cocktail and ice cream, plus the local positions of four tray
 * plates and of the three dish objects. f_Init must run before the getters, which return the
 * stored collections themselves, so changes made by callers show up here too.
 */
using System.Collections.Generic;
using UnityEngine;


public class C_NullStateObjects : MonoBehaviour
{
    [SerializeField]
    private C_Cake mc_Cake;
    [SerializeField]
    private C_Cocktail mc_Cocktail;
    [SerializeField]
    private C_IceCream mc_IceCream;
    [SerializeField]
    private C_TrayPlates mc_TrayPlates;

    [SerializeField]
    private Dictionary<int, object> md_cake = new Dictionary<int, object>();
    private Dictionary<int, object> md_cocktail = new Dictionary<int, object>();
    private Dictionary<int, object> md_iceCream = new Dictionary<int, object>();

    [SerializeField]
    private Vector3[] mm_plates = new Vector3[4];

    private Vector3[] mm_orders = new Vector3[3];

    /// <summary>
    /// Calling this a second time throws, because Dictionary.Add rejects keys that already exist.
    /// </summary>
    public void f_Init()
    {
        // Cake and cocktail have parts 0 to 5 and ice cream has parts 0 to 9. Each value is
        // whatever f_GetRenderers returns, stored as object.
        for (int i = 0; i < 6; i++)
        {
            md_cake.Add(i, mc_Cake.f_GetRenderers(i));
        }
        for (int i = 0; i < 6; i++)
        {
            md_cocktail.Add(i, mc_Cocktail.f_GetRenderers(i));
        }
        for (int i = 0; i < 10; i++)
        {
            md_iceCream.Add(i, mc_IceCream.f_GetRenderers(i));
        }

        for (int i = 0; i < 4; i++)
        {
            mm_plates[i] = mc_TrayPlates.f_GetPlate(i).transform.localPosition;
        }

        // Order slots use the index order cake 0, cocktail 1, ice cream 2.
        mm_orders[0] = mc_Cake.gameObject.transform.localPosition;
        mm_orders[1] = mc_Cocktail.gameObject.transform.localPosition;
        mm_orders[2] = mc_IceCream.gameObject.transform.localPosition;
    }

    public Dictionary<int, object> f_GetCake()
    {
        return md_cake;
    }

    public Dictionary<int, object> f_GetCocktail()
    {
        return md_cocktail;
    }

    public Dictionary<int, object> f_GetIceCream()
    {
        return md_iceCream;
    }

    public Vector3[] f_GetPlates()
    {
        return mm_plates;
    }

    public Vector3[] f_GetOrders()
    {
        return mm_orders;
    }
}
