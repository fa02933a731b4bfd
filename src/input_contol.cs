/*
 * Handles press, drag and release for one object, driven by Input_Manager. A press either starts a
 * drag, storing the offset from the pointer to the object, or invokes control_Down when dragging
 * is off. LateUpdate then feeds the moved position to control_Drag and the pointer to
 * control_slider until release, when direct_up_trigger invokes control_Up.
 */
using System.Numerics;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class input_contol : MonoBehaviour
{
    public Vector2 trigger_rage;
    public float trigger_radio;
    public Vector2 trigger_center;
    public bool isCube;
    public UnityEngine.Events.UnityEvent control_Down;
    public UnityEngine.Events.UnityEvent control_Up;
    public UnityEngine.Events.UnityEvent<Vector3> control_Drag;
    public UnityEngine.Events.UnityEvent<Vector3> control_slider;
    /// <summary>
    /// Can_Drag decides between drag and button behaviour; on_Drag is true only while a drag runs.
    /// </summary>
    public bool Can_Drag;
    public bool on_Drag;
    public int drag_touch_id;
    public int drag_touch_index;
    public Vector2 drag_offset;
    void Start()
    {

    }
    /// <summary>
    /// 不允许拖动
    /// </summary>
    public void stop_drag()
    {
        Can_Drag = false;
        // Clearing on_Drag as well ends a drag already in progress, without raising control_Up.
        on_Drag = false;
    }
    /// <summary>
    ///  允许拖动
    /// </summary>
    public void start_drag()
    {
        Can_Drag = true;
    }
    /// <summary>
    /// 触发按下
    /// </summary>
    public void direct_tirgger(int index, int id)
    {
        drag_touch_id = id;
        drag_touch_index = index;
        if (Can_Drag)
        {
            on_Drag = true;
            drag_offset = transform.position - Camera.main.ScreenToWorldPoint(Input.GetTouch(index).position);
        }
        else
        {
            control_Down?.Invoke();
        }
    }

    public void mouse_direct_tirgger()
    {
        if (Can_Drag)
        {
            on_Drag = true;
            // The offset is a Vector2, so z is dropped. Example: an object at (2, 1) with the
            // pointer at (1.5, 1.2) gives (0.5, -0.2).
            drag_offset = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        else
        {
            control_Down?.Invoke();
        }
    }


    /// <summary>
    /// 触发抬起直接
    /// </summary>
    public void direct_up_trigger()
    {
        on_Drag = false;
        control_Up?.Invoke();
    }

    private void LateUpdate()
    {
        On_Drag_Trigger();
    }
    /// <summary>
    /// 拖动事件
    /// </summary>
    public void On_Drag_Trigger_touch()
    {
        if (!Can_Drag || !on_Drag)
        {
            return;
        }

        // 确保索引不超出范围, 并且匹配触摸ID
        if (drag_touch_index != 0)
        {
            // Touch indices can shift when other fingers lift, so the stored finger id is searched
            // for to find the new index.
            if (drag_touch_index >= Input.touchCount || Input.GetTouch(drag_touch_index).fingerId != drag_touch_id)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).fingerId == drag_touch_id)
                    {
                        drag_touch_index = i;
                        break;
                    }
                }
            }
        }

        // 处理拖动逻辑
        if (drag_touch_index != 0 && drag_touch_index >= Input.touchCount || Input.GetTouch(drag_touch_index).phase == TouchPhase.Ended)
        {
            // 停止拖动或处理触摸结束
            direct_up_trigger();
            return;
        }

        // control_Drag gets the offset position and control_slider the touch point itself, both on
        // z 0.
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(drag_touch_index).position) + (Vector3)drag_offset;
        pos.z = 0;
        control_slider?.Invoke(pos - (Vector3)drag_offset);
        control_Drag?.Invoke(pos);
    }
    /// <summary>
    /// 拖动事件
    /// </summary>
    public void On_Drag_Trigger()
    {
        if (!Can_Drag || !on_Drag)
            return;
        // Continuing the example, a pointer at (3, 3) gives control_Drag (3.5, 2.8), so the grab
        // point stays under the pointer; control_slider gets the pointer itself.
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition) + (Vector3)drag_offset;
        pos.z = 0;
        control_Drag?.Invoke(pos);
        control_slider?.Invoke(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        // when mouse up
        if (Input.GetMouseButtonUp(0))
        {
            // end trigger
            direct_up_trigger();
        }
    }
    private void OnDrawGizmosSelected()
    {
        if (isCube)
        {
            // Editor-only outline of the trigger area, offset from the object by trigger_center.
            Gizmos.DrawWireCube(trigger_center + (Vector2)transform.position, trigger_rage);
        }
        else
        {
            Gizmos.DrawWireSphere(trigger_center + (Vector2)transform.position, trigger_radio);
        }
    }
}
