/*
 * Turns a pointer position into coin pickups. get_input_point collects every coin collider within
 * 0.5 units of the pointer and opens the window in which IS_Can_Collect can report true; End_input
 * closes it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Counter_Control : SigleManger_Mono<Counter_Control>
{
    public float collect_rage;
    public Transform Counter_left;
    public Transform Counter_right;


    public int Cur_point;
    public bool is_input;

    public input_contol inpute;
    public Vector3 input_value;
    /// <summary>
    /// Sorts a point into a side by x: -1 left of Counter_left, 1 right of Counter_right, and 0
    /// between them or exactly on either edge.
    /// </summary>
    public int alloct_Coin(Vector3 point)
    {
        if (point.x < Counter_left.transform.position.x)
        {
            return -1;
        }
        else if (point.x > Counter_right.transform.position.x)
        {
            return 1;
        }
        return 0;

    }

    public bool IS_Can_Collect(int id, Vector3 point)
    {
        if (!is_input)
        {
            return false;
        }
        // Needs the matching point id and an x-y distance from the last input below collect_rage.
        return id == Cur_point && Vector2.Distance(point, input_value) < collect_rage;
    }
    public void get_input_point(Vector3 input_point)
    {
       
        is_input = true;
        input_point.z = 0;
        input_value = input_point;
        var input_colider = Physics2D.OverlapCircleAll(input_point, 0.5f, LayerMask.GetMask("coin"));
        if (input_colider.Length != 0)
        {
            foreach (var obj in input_colider)
            {
                // Coins that have not landed, or are already flying, ignore this call because
                // Get_To_UI checks can_Get.
                obj.GetComponent<Coin>().Get_To_UI();
            }
        }
    }




    public void End_input()
    {
        
        is_input = false;
    }

}
