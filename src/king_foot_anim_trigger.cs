using UnityEngine;
using DG.Tweening;
/// <summary>
/// Relays animation events from the king's foot animator to the zombie_king parent. Appear, spawn,
/// car hit, return to idle and the state exits each call one parent method, and two events also
/// shake the main camera. While the parent is in its head state, appear_action does nothing and
/// complite_exit_state swaps the foot part for the head part.
/// </summary>
public class king_foot_anim_trigger : MonoBehaviour
{
    public zombie_king zombie_parent;
    public void appear_action()
    {
        if(zombie_parent.is_head_state)
        {
            return;
        }
        zombie_parent.inite_zombie_king();
    }
    public void complite_exit_state()
    {
        if(zombie_parent.is_head_state)
        {
            Debug.Log("exit_foot");
            zombie_parent.foot_part.SetActive(false);
            zombie_parent.head_part.SetActive(true);
        }
    }
    public void put_zombie()
    {
        zombie_parent.spwan_zombie_trigger();
    }
    public void car_hit_table()
    {
        zombie_parent.put_car_trigger();
        // This is a stronger shake than Shack_camare: strength 0.7 over 0.4 seconds, against 0.4
        // over 0.2.
        Camera.main.transform.DOShakePosition(0.4f, 0.7f, 10, 90, false, true, ShakeRandomnessMode.Full);
    }
    public void back_idle()
    {
        zombie_parent.Back_idle();
    }
    public void exit_jump_state()
    {
        zombie_parent.Exit_jump_state();
    }
    public void exit_Car_state()
    {
        zombie_parent.Exit_Car_state();
    }
    public void Shack_camare()
    {
        Camera.main.transform.DOShakePosition(0.2f, 0.4f, 10, 90, false, true, ShakeRandomnessMode.Full);
    }
}
