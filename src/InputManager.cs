/*
 * Static helpers that read gamepad axes and buttons through Unity's Input manager. The Down
 * methods turn a held direction into a single true result. They return true once when an axis
 * reads exactly full scale, then stay false until the input returns to rest, which two shared
 * static flags track. Start clears those flags when the scene begins.
 */
using UnityEngine;
using Tang3;

public class InputManager : MonoBehaviour
{
    /// <summary>
    /// Result of GetButton, where isDown is true exactly when id is nonzero.
    /// </summary>
    public struct InputButton
    {
        public bool isDown;
        public int id;
    }

    /// <summary>
    /// Each flag is shared by every caller and every direction, so one call that sees a press
    /// consumes it for all other calls until the input is released.
    /// </summary>
    public static bool m_IsCrosskeyDown;
    public static bool m_IsLeftStickDown;

    public void Start()
    {
        m_IsCrosskeyDown = false;
        m_IsLeftStickDown = false;
    }

    #region スティックの向きを取得する関数群
    public static Vector2 GetLeftStick()
    {
        float x = Input.GetAxis("LeftStickX");
        float y = Input.GetAxis("LeftStickY");
        Vector2 value = new Vector2(x, y);

        if (value.magnitude <= 0)
        {
            x = Input.GetAxis("LeftStickX");
            y = Input.GetAxis("LeftStickY");
            value = new Vector2(x, y);
        }

        return value;
    }
    public static Vector2 GetRightStick()
    {
        float x = Input.GetAxis("RightStickX");
        float y = Input.GetAxis("RightStickY");
        Vector2 value = new Vector2(x, y);

        if (value.magnitude <= 0)
        {
            x = Input.GetAxis("RightStickX");
            y = Input.GetAxis("RightStickY");
            value = new Vector2(x, y);
        }

        return value;
    }
    #endregion


    /// <summary>
    /// When several face buttons are held, the last check wins, so Y beats X, X beats B and B beats
    /// A; id stays 0 when none is held.
    /// </summary>
    public static InputButton GetButton()
    {
        InputButton button;
        button.isDown = false;
        button.id = 0;
        // それぞれのボタンが押されたか判定
        if (Input.GetButton("ButtonA")) button.id = (int)Buttons.A;
        if (Input.GetButton("ButtonB")) button.id = (int)Buttons.B;
        if (Input.GetButton("ButtonX")) button.id = (int)Buttons.X;
        if (Input.GetButton("ButtonY")) button.id = (int)Buttons.Y;

        // もしいずれかのボタンが押されているなら変数をtrueにする
        if (button.id != 0)
        {
            button.isDown = true;
        }

        return button;
    }
    public static Vector2 GetCrosskey()
    {
        float x = Input.GetAxis("CrosskeyX");
        float y = Input.GetAxis("CrosskeyY");
        Vector2 value = new Vector2(x, y);

        if (value.magnitude <= 0)
        {
            x = Input.GetAxis("CrosskeyX");
            y = Input.GetAxis("CrosskeyY");
            value = new Vector2(x, y);
        }

        return value;
    }
    /// <summary>
    /// Must be called every frame, because the release that clears the latch is only noticed by a
    /// call made while the cross key is at rest.
    /// </summary>
    public static bool GetCrosskeyDown(PadCrossKeyCode code)
    {

        if (m_IsCrosskeyDown == false)
        {
            // With nothing pressed there is nothing to report, and the latch is already clear.
            if (GetCrosskey() == Vector2.zero)
            {
                return false;
            }
            switch (code)
            {
                case PadCrossKeyCode.UP:
                    // UP matches a vertical value of -1 and DOWN +1. Only exact full-scale values
                    // count, so partial readings never fire.
                    if (GetCrosskey().y == -1.0f)
                    {
                        m_IsCrosskeyDown = true;
                        return true;
                    }
                    break;
                case PadCrossKeyCode.DOWN:
                    if (GetCrosskey().y == 1.0f)
                    {
                        m_IsCrosskeyDown = true;
                        return true;
                    }
                    break;
                case PadCrossKeyCode.LEFT:
                    if (GetCrosskey().x == -1.0f)
                    {
                        m_IsCrosskeyDown = true;
                        return true;
                    }
                    break;
                case PadCrossKeyCode.RIGHT:
                    if (GetCrosskey().x == 1.0f)
                    {
                        m_IsCrosskeyDown = true;
                        return true;
                    }
                    break;
                default:
                    return false;
            }
            // A direction that does not match code returns false without latching, so a later call
            // with the matching code can still fire.
            return false;
        }
        else
        {
            if (GetCrosskey() == Vector2.zero)
            {
                m_IsCrosskeyDown = false;
            }
            return false;
        }
    }
    public static bool GetLeftStickDown(PadCrossKeyCode code)
    {

        if (m_IsLeftStickDown == false)
        {
            // The stick counts as at rest inside a box of plus or minus 0.1 on both axes. Between
            // that box and full scale, it neither fires nor releases the latch.
            if (-0.1f < GetLeftStick().x && GetLeftStick().x < 0.1f &&
            -0.1f < GetLeftStick().y && GetLeftStick().y < 0.1f)
            {
                return false;
            }
            switch (code)
            {
                case PadCrossKeyCode.UP:
                    // Fires only at exactly plus or minus 1, so the stick must be pushed to full
                    // deflection.
                    if (GetLeftStick().y == -1.0f)
                    {
                        m_IsLeftStickDown = true;
                        return true;
                    }
                    break;
                case PadCrossKeyCode.DOWN:
                    if (GetLeftStick().y == 1.0f)
                    {
                        m_IsLeftStickDown = true;
                        return true;
                    }
                    break;
                case PadCrossKeyCode.LEFT:
                    if (GetLeftStick().x == -1.0f)
                    {
                        m_IsLeftStickDown = true;
                        return true;
                    }
                    break;
                case PadCrossKeyCode.RIGHT:
                    if (GetLeftStick().x == 1.0f)
                    {
                        m_IsLeftStickDown = true;
                        return true;
                    }
                    break;
                default:
                    return false;
            }
            return false;
        }
        else
        {
            if (-0.1f < GetLeftStick().x && GetLeftStick().x < 0.1f &&
            -0.1f < GetLeftStick().y && GetLeftStick().y < 0.1f)
            {
                m_IsLeftStickDown = false;
            }
            return false;
        }
    }


    /// <summary>
    /// True while any listed button is held, the Trigger axis is nonzero or the cross key is off
    /// center; it reports held state, not new presses.
    /// </summary>
    public static bool PadAnyKey()
    {
        if (Input.GetButton("ButtonA"))
        {
            return true;
        }
        if (Input.GetButton("ButtonB"))
        {
            return true;
        }
        if (Input.GetButton("ButtonX"))
        {
            return true;
        }
        if (Input.GetButton("ButtonY"))
        {
            return true;
        }
        if (Input.GetButton("Pause"))
        {
            return true;
        }
        if (Input.GetButton("Select"))
        {
            return true;
        }
        if (Input.GetButton("L1"))
        {
            return true;
        }
        if (Input.GetButton("L3"))
        {
            return true;
        }
        if (Input.GetButton("R1"))
        {
            return true;
        }
        if (Input.GetButton("R3"))
        {
            return true;
        }
        if (Input.GetAxis("Trigger") != 0)
        {
            return true;
        }
        if (GetCrosskey() != Vector2.zero)
        {
            return true;
        }
        return false;
    }

}
