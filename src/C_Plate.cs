/*
 * Manages one draggable plate: it holds an element type and sprite, switches which of six shape
 * holders and their colliders are live, and snaps back to a fixed slot when released. f_SetElement
 * and f_ResetElement fill or empty the plate, and f_SetCollider picks its shape. During a drag,
 * f_Follow moves either the plate or, for ice-cream orders in steps 1 to 3, a separate spoon that
 * fades in. f_Release then asks C_GameLevel for the game state and either places the plate through
 * f_OnTable and reports the step, or returns it through f_OnTray, which also puts the spoon away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class C_Plate : MonoBehaviour
{
    /// <summary>
    /// Read for the game state on release, and told the client's order type and this plate's
    /// element when a step is made.
    /// </summary>
    [SerializeField] private C_GameLevel mc_GameLevel;
    [SerializeField] private C_Client mc_Client;

    /// <summary>
    /// Six shape holders. For indices 0 to 5, f_SetCollider leaves one of them active: 0 round, 1
    /// cake, 2 wide, 3 long, 4 ice cream, 5 tube.
    /// </summary>
    [SerializeField] private GameObject mh_round;
    [SerializeField] private GameObject mh_cake;
    [SerializeField] private GameObject mh_wide;
    [SerializeField] private GameObject mh_long;
    [SerializeField] private GameObject mh_icecream;
    [SerializeField] private GameObject mh_tube;

    /// <summary>
    /// The spoon box is shown while the spoon is put away; mh_objSpoon is the spoon that follows
    /// the cursor, and mh_objSpoonBall shows the scoop sprite on it.
    /// </summary>
    [SerializeField] private GameObject mh_spoonBox;
    [SerializeField] private GameObject mh_objSpoon;
    [SerializeField] private SpriteRenderer mh_objSpoonBall;

    [SerializeField] private C_NullStateObjects mc_NullStateObjects;
    [SerializeField] private C_IceCream mc_IceCream;

    /// <summary>
    /// Index into the position list from mc_NullStateObjects.f_GetPlates(); both f_OnTray and
    /// f_OnTable use it to snap the plate back to its own slot.
    /// </summary>
    [SerializeField] private int m_plateNumber;
    /// <summary>
    /// -1 after f_ResetElement, otherwise the value last given to f_SetElement; it is forwarded to
    /// f_UpdateStep and picks the scoop sprite in f_Follow.
    /// </summary>
    private int m_elementType;

    public void f_SetPlateNumber(int _plateNumber)
    {
        m_plateNumber = _plateNumber;
    }

    public int f_GetPlateNumber()
    {
        return m_plateNumber;
    }

    /// <summary>
    /// Needs a SpriteRenderer on this same GameObject, looked up on every call.
    /// </summary>
    public void f_SetElement(int _elementType, Sprite _sprite)
    {
        m_elementType = _elementType;
        gameObject.GetComponent<SpriteRenderer>().sprite = _sprite;
    }

    public void f_ResetElement()
    {
        m_elementType = -1;
        gameObject.GetComponent<SpriteRenderer>().sprite = null;
    }

    public int f_GetElement()
    {
        return m_elementType;
    }

    /// <summary>
    /// Hides all six holders and disables their colliders, so the plate has no live shape until
    /// f_SetCollider is called again.
    /// </summary>
    public void f_TurnOffColliders()
    {
        mh_round.SetActive(false);
        foreach (Collider _collider in mh_round.GetComponentsInChildren<Collider>())
            _collider.enabled = false;

        mh_cake.SetActive(false);
        foreach (Collider _collider in mh_cake.GetComponentsInChildren<Collider>())
            _collider.enabled = false;

        mh_wide.SetActive(false);
        foreach (Collider _collider in mh_wide.GetComponentsInChildren<Collider>())
            _collider.enabled = false;

        mh_tube.SetActive(false);
        foreach (Collider _collider in mh_tube.GetComponentsInChildren<Collider>())
            _collider.enabled = false;

        mh_long.SetActive(false);
        foreach (Collider _collider in mh_long.GetComponentsInChildren<Collider>())
            _collider.enabled = false;

        mh_icecream.SetActive(false);
        foreach (Collider _collider in mh_icecream.GetComponentsInChildren<Collider>())
            _collider.enabled = false;
    }

    /// <summary>
    /// Each branch first activates the chosen holder and enables its colliders, then hides the
    /// other five; a value outside 0 to 5 matches no branch and leaves every holder as it was.
    /// </summary>
    public void f_SetCollider(int _plateType)
    {
        if (_plateType == 0)
        {
            #region Round
            mh_round.SetActive(true);
            foreach (Collider _collider in mh_round.GetComponentsInChildren<Collider>())
                _collider.enabled = true;

            mh_cake.SetActive(false);
            foreach (Collider _collider in mh_cake.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_wide.SetActive(false);
            foreach (Collider _collider in mh_wide.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_long.SetActive(false);
            foreach (Collider _collider in mh_long.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_icecream.SetActive(false);
            foreach (Collider _collider in mh_icecream.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_tube.SetActive(false);
            foreach (Collider _collider in mh_tube.GetComponentsInChildren<Collider>())
                _collider.enabled = false;
            #endregion
        }

        else if (_plateType == 1)
        {
            #region Cake
            mh_cake.SetActive(true);
            foreach (Collider _collider in mh_cake.GetComponentsInChildren<Collider>())
                _collider.enabled = true;

            mh_round.SetActive(false);
            foreach (Collider _collider in mh_round.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_wide.SetActive(false);
            foreach (Collider _collider in mh_wide.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_long.SetActive(false);
            foreach (Collider _collider in mh_long.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_icecream.SetActive(false);
            foreach (Collider _collider in mh_icecream.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_tube.SetActive(false);
            foreach (Collider _collider in mh_tube.GetComponentsInChildren<Collider>())
                _collider.enabled = false;
            #endregion
        }

        else if (_plateType == 2)
        {
            #region Wide
            mh_wide.SetActive(true);
            foreach (Collider _collider in mh_wide.GetComponentsInChildren<Collider>())
                _collider.enabled = true;

            mh_round.SetActive(false);
            foreach (Collider _collider in mh_round.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_cake.SetActive(false);
            foreach (Collider _collider in mh_cake.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_long.SetActive(false);
            foreach (Collider _collider in mh_long.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_icecream.SetActive(false);
            foreach (Collider _collider in mh_icecream.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_tube.SetActive(false);
            foreach (Collider _collider in mh_tube.GetComponentsInChildren<Collider>())
                _collider.enabled = false;
            #endregion
        }

        else if (_plateType == 3)
        {
            #region Long
            mh_long.SetActive(true);
            foreach (Collider _collider in mh_long.GetComponentsInChildren<Collider>())
                _collider.enabled = true;

            mh_round.SetActive(false);
            foreach (Collider _collider in mh_round.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_cake.SetActive(false);
            foreach (Collider _collider in mh_cake.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_wide.SetActive(false);
            foreach (Collider _collider in mh_wide.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_icecream.SetActive(false);
            foreach (Collider _collider in mh_icecream.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_tube.SetActive(false);
            foreach (Collider _collider in mh_tube.GetComponentsInChildren<Collider>())
                _collider.enabled = false;
            #endregion
        }

        else if (_plateType == 4)
        {
            #region IceCream
            mh_icecream.SetActive(true);
            foreach (Collider _collider in mh_icecream.GetComponentsInChildren<Collider>())
                _collider.enabled = true;

            mh_round.SetActive(false);
            foreach (Collider _collider in mh_round.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_cake.SetActive(false);
            foreach (Collider _collider in mh_cake.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_wide.SetActive(false);
            foreach (Collider _collider in mh_wide.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_long.SetActive(false);
            foreach (Collider _collider in mh_long.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_tube.SetActive(false);
            foreach (Collider _collider in mh_tube.GetComponentsInChildren<Collider>())
                _collider.enabled = false;
            #endregion
        }

        else if (_plateType == 5)
        {
            #region Tube
            mh_tube.SetActive(true);
            foreach (Collider _collider in mh_tube.GetComponentsInChildren<Collider>())
                _collider.enabled = true;

            mh_round.SetActive(false);
            foreach (Collider _collider in mh_round.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_cake.SetActive(false);
            foreach (Collider _collider in mh_cake.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_wide.SetActive(false);
            foreach (Collider _collider in mh_wide.GetComponentsInChildren<Collider>())
                _collider.enabled = false;

            mh_long.SetActive(false);
            foreach (Collider _collider in mh_long.GetComponentsInChildren<Collider>())
                _collider.enabled = false;


            mh_icecream.SetActive(false);
            foreach (Collider _collider in mh_icecream.GetComponentsInChildren<Collider>())
                _collider.enabled = false;
            #endregion
        }
    }

    public void f_SetSpoonState(bool _state)
    {
        if (_state)
            mh_spoonBox.SetActive(true);
        else
            mh_spoonBox.SetActive(false);
    }

    /// <summary>
    /// Fades every sprite under the spoon from transparent to opaque over 0.15 seconds. At 60
    /// frames per second each frame adds about 0.0167, so the fade takes about nine frames.
    /// </summary>
    private IEnumerator showSpoon()
    {
        float currentTime = 0;
        float maxTime = 0.15f;

        Color alphaZero = new Color(1, 1, 1, 0);
        Color alphaOne = new Color(1, 1, 1, 1);

        foreach (SpriteRenderer _spriteRenderer in mh_objSpoon.GetComponentsInChildren<SpriteRenderer>())
        {
            _spriteRenderer.color = alphaZero;
        }

        // The loop stops as soon as the elapsed time reaches 0.15, so the last alpha it sets is
        // below 1; the pass after the loop sets full opacity.
        while (currentTime < maxTime)
        {
            foreach (SpriteRenderer _spriteRenderer in mh_objSpoon.GetComponentsInChildren<SpriteRenderer>())
            {
                _spriteRenderer.color = Color.Lerp(alphaZero, alphaOne, currentTime / maxTime);
            }

            currentTime += Time.deltaTime;

            yield return null;
        }

        foreach (SpriteRenderer _spriteRenderer in mh_objSpoon.GetComponentsInChildren<SpriteRenderer>())
        {
            _spriteRenderer.color = alphaOne;
        }
    }

    /// <summary>
    /// For ice-cream orders in steps 1 to 3, the spoon follows the cursor and the plate stays put;
    /// in every other case the plate itself follows.
    /// </summary>
    public void f_Follow(int _orderType, int _levelNumber, int _step)
    {
        if (_orderType == (int)C_Enums.OrderType.E_IceCream)
        {
            if (_step == 1 || _step == 2 || _step == 3)
            {
                // The spoon's active flag guards the setup, so it runs only on the first call of a
                // drag: the box is hidden, the fade starts and the scoop sprite is chosen from the
                // element type. f_OnTray deactivates the spoon, which lets the setup run again
                // next time.
                if (!mh_objSpoon.activeSelf)
                {
                    mh_objSpoon.SetActive(true);
                    f_SetSpoonState(false);
                    // The coroutine is started by its name as a string, so this text has to match
                    // the showSpoon method.
                    StartCoroutine("showSpoon");
                    mh_objSpoonBall.sprite = mc_IceCream.f_GetBallSprite(m_elementType);
                }

                // Only x and y of the converted cursor point are used, and z is fixed at -5.5 so
                // the dragged object keeps a constant depth.
                mh_objSpoon.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, -5.5f);
            }

            else
                gameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, -5.5f);
        }

        else
            gameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, -5.5f);        
    }

    /// <summary>
    /// Unless the game state is a loss, the plate is placed and the level is told the client's
    /// order type with this plate's element. After a loss it only goes back to the tray.
    /// </summary>
    public void f_Release(int _gameMode, int _levelNumber, int _step)
    {
        if (mc_GameLevel.f_GetGameState() != (int)C_Enums.GameState.E_Ended_Lose)
        {
            f_OnTable();
            mc_GameLevel.f_UpdateStep(mc_Client.f_GetOrderType(), m_elementType);
        }

        else
            f_OnTray();
    }

    /// <summary>
    /// Puts the plate back in its slot and, if the spoon is out, undoes the spoon setup from
    /// f_Follow: the spoon is hidden, the box is shown, the scoop sprite is cleared and the spoon's
    /// local position is reset.
    /// </summary>
    public void f_OnTray()
    {
        gameObject.transform.localPosition = mc_NullStateObjects.f_GetPlates()[f_GetPlateNumber()];

        if (mh_objSpoon.activeSelf)
        {
            mh_objSpoon.SetActive(false);
            f_SetSpoonState(true);
            mh_objSpoonBall.sprite = null;
            mh_objSpoon.transform.localPosition = Vector3.zero;           
        }
    }

    /// <summary>
    /// Returns the plate to its slot. The whole plate is hidden only when no spoon is out; when the
    /// spoon is active, both the plate and the spoon stay visible.
    /// </summary>
    public void f_OnTable()
    {
        gameObject.transform.localPosition = mc_NullStateObjects.f_GetPlates()[f_GetPlateNumber()];

        if (!mh_objSpoon.activeSelf)
            gameObject.SetActive(false);
    }
}
