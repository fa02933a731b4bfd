/*
 * Turns pointer presses into calls on the input_contol found under the pointer on the "equip"
 * layer. Update converts the mouse to world space each frame and runs Mouse_input, which sends
 * button-down to mouse_trigger_down and button-up to mouse_trigger_Up; the control that was hit is
 * kept in Cur_Input. Draggable controls end their own drag on release, so the up path serves only
 * controls that cannot drag. touch_info maps up to four touches, by index and finger id, onto
 * Trigger_Down and Trigger_Up. dont_input mutes the mouse path.
 */
using System.Collections.Generic;
using UnityEngine;

public class Input_Manager : SigleManger_Mono<Input_Manager>
{
    public bool isdown;
    /// <summary>
    /// Read by Mouse_input; touch_info does not check it.
    /// </summary>
    public bool dont_input; // 不允许输入
    /// <summary>
    /// Both lists are created on first add, so callers need no setup.
    /// </summary>
    public List<UnityEngine.Events.UnityAction> down_input;
    public List<UnityEngine.Events.UnityAction> Up_input;
    public Vector3 mouspoint;
    public input_contol Cur_Input;
    private void Update()
    {
        // Zeroing z keeps the point on the 2D plane; the gizmo below draws it.
        mouspoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mouspoint.z = 0;
        Mouse_input();
    }

    /// <summary>
    /// 添加按下输入调用的事件
    /// </summary>
    /// <param name="action"></param>
    public void add_down_Action(UnityEngine.Events.UnityAction action)
    {
        if (down_input == null)
        {
            down_input = new List<UnityEngine.Events.UnityAction>();
        }
        down_input.Add(action);
    }
    /// <summary>
    /// 添加抬起输入调用的事件
    /// </summary>
    /// <param name="action"></param>
    public void add_UP_Action(UnityEngine.Events.UnityAction action)
    {
        if (Up_input == null)
        {
            Up_input = new List<UnityEngine.Events.UnityAction>();
        }
        Up_input.Add(action);

    }

    /// <summary>
    /// 鼠标按下触发
    /// </summary>
    public void mouse_trigger_down()
    {

        // The screen point is turned into world space and loses z when passed as a Vector2; only
        // one collider within 0.1 units is taken. A collider that is hit is expected to carry an
        // input_contol, which is used directly.
        Collider2D col = Physics2D.OverlapCircle(Camera.main.ScreenToWorldPoint(Input.mousePosition), 0.1f, LayerMask.GetMask("equip"));
        if (col != null)
        {
            Cur_Input = col.GetComponent<input_contol>();
            Debug.Log(Cur_Input.gameObject.name);
            // A draggable control records its grab offset and starts dragging; any other control
            // fires control_Down.
            Cur_Input.mouse_direct_tirgger();
        }
    }

    /// <summary>
    /// 鼠标抬起触发
    /// </summary>
    public void mouse_trigger_Up()
    {

        Collider2D col = Physics2D.OverlapCircle(Camera.main.ScreenToWorldPoint(Input.mousePosition), 0.1f, LayerMask.GetMask("equip"));
        if (col != null)
        {
            Cur_Input = col.GetComponent<input_contol>();
            // Draggable controls end their drag in input_contol.On_Drag_Trigger on the same
            // release, so only non-draggable ones get direct_up_trigger here.
            if (!Cur_Input.Can_Drag)
            {
                Cur_Input.direct_up_trigger();
            }
        }
    }


    public void Trigger_Down(int touch_index, int fingerid)
    {
        // Uses the same hit test as the mouse path, at this touch's position; index and finger id
        // are stored so the control can follow the finger if indices shift.
        Collider2D col = Physics2D.OverlapCircle(Camera.main.ScreenToWorldPoint(Input.GetTouch(touch_index).position), 0.1f, LayerMask.GetMask("equip"));
        if (col != null)
        {
            Cur_Input = col.GetComponent<input_contol>();
            Cur_Input.direct_tirgger(touch_index, fingerid);
        }
    }

    public void Trigger_Up(int touch_index, int fingerid)
    {
    }

    /// <summary>
    /// 鼠标输入
    /// </summary>
    public void Mouse_input()
    {
        if (dont_input)
            return;
        // Down and up are checked in the same frame, so a click that lasts a single frame reaches
        // both.
        if (Input.GetMouseButtonDown(0))
        {
            mouse_trigger_down();
        }
        if (Input.GetMouseButtonUp(0))
        {
            mouse_trigger_Up();
        }
    }

    /// <summary>
    /// 触摸输入
    /// </summary>
    public void touch_info()
    {
        if (Input.touchCount > 0)
        {
            // Each touch is read by index; with more than four touches, none is handled.
            switch (Input.touchCount)
            {
                case 1:
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        Trigger_Down(0, Input.GetTouch(0).fingerId);
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        Trigger_Up(0, Input.GetTouch(0).fingerId);
                    }


                    break;
                case 2:
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        Trigger_Down(0, Input.GetTouch(0).fingerId);
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        Trigger_Up(0, Input.GetTouch(0).fingerId);
                    }

                    if (Input.GetTouch(1).phase == TouchPhase.Began)
                    {
                        Trigger_Down(1, Input.GetTouch(1).fingerId);
                    }


                    break;
                case 3:
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        Trigger_Down(0, Input.GetTouch(0).fingerId);
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        Trigger_Up(0, Input.GetTouch(0).fingerId);
                    }

                    if (Input.GetTouch(1).phase == TouchPhase.Began)
                    {
                        Trigger_Down(1, Input.GetTouch(1).fingerId);
                    }
                    if (Input.GetTouch(1).phase == TouchPhase.Ended)
                    {
                        Trigger_Up(1, Input.GetTouch(1).fingerId);
                    }

                    if (Input.GetTouch(2).phase == TouchPhase.Began)
                    {
                        Trigger_Down(2, Input.GetTouch(2).fingerId);
                    }
                    if (Input.GetTouch(2).phase == TouchPhase.Ended)
                    {
                        Trigger_Up(2, Input.GetTouch(2).fingerId);
                    }

                    break;
                case 4:
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        Trigger_Down(0, Input.GetTouch(0).fingerId);
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        Trigger_Up(0, Input.GetTouch(0).fingerId);
                    }

                    if (Input.GetTouch(1).phase == TouchPhase.Began)
                    {
                        Trigger_Down(1, Input.GetTouch(1).fingerId);
                    }
                    if (Input.GetTouch(1).phase == TouchPhase.Ended)
                    {
                        Trigger_Up(1, Input.GetTouch(1).fingerId);
                    }

                    if (Input.GetTouch(2).phase == TouchPhase.Began)
                    {
                        Trigger_Down(2, Input.GetTouch(2).fingerId);
                    }
                    if (Input.GetTouch(2).phase == TouchPhase.Ended)
                    {
                        Trigger_Up(2, Input.GetTouch(2).fingerId);
                    }

                    if (Input.GetTouch(3).phase == TouchPhase.Began)
                    {
                        Trigger_Down(3, Input.GetTouch(3).fingerId);
                    }
                    if (Input.GetTouch(3).phase == TouchPhase.Ended)
                    {
                        Trigger_Up(3, Input.GetTouch(3).fingerId);
                    }
                    break;
            }
        }
    }

    private void OnDrawGizmosSelected()
    {
        // Editor aid that shows the world-space mouse point with a 0.5 radius.
        Gizmos.DrawWireSphere(mouspoint, 0.5f);
    }
}
