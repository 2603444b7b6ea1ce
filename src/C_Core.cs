/*
 * Runs once when the scene starts: it calls the Init method of each subsystem in the order listed,
 * then sets up YFirebase only when YManager.Create returns true.
 */
using UnityEngine;

public class C_Core : MonoBehaviour
{
    [SerializeField] private C_MainMenu mc_mainMenu;    
    [SerializeField] private C_OrderItem mc_orderItem;
    [SerializeField] private C_NullStateObjects mc_nullStateObjects;
    [SerializeField] private C_Fader mc_Fader;
    [SerializeField] private C_Audio mc_Audio;
    public static RaycastHit m_hit;
    private void Start()
    {
        f_InitAll();

        // YFirebase.Init is skipped entirely when YManager.Create returns false.
        if(YManager.Create())
        {
            YFirebase.Init();
        }
    }
    private void f_InitAll()
    {
        mc_Audio.f_Init();
        mc_mainMenu.f_Init();
        mc_Fader.f_Init();
        C_Level.f_Init();
        C_db.f_Init();
        mc_nullStateObjects.f_Init();
        C_TrayPlates.f_Init();
        mc_orderItem.f_Init();
        C_Cake.f_Init();
        C_Cocktail.f_Init();
        C_IceCream.f_Init();
        C_Client.f_Init();
    }
}
