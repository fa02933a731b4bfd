/*
 * Runs a pooled jumping zombie that reaches for an equipment slot. inite_jump_zombie resets
 * health, flags and the countdown; On_wait starts the countdown, and when it runs out Update fires
 * the "take" animation. Take_item marks the grab, moves take_parent to the zombie layer and raises
 * a Clear_Slot event for the slot. Hits lower health until death, which clears whatever the zombie
 * holds, flies it up and returns it to Zombie_Manager; once it has taken something, hits and death
 * are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Zombie_Jump : MonoBehaviour
{
    public Animator an;
    public int max_health;
    public int cur_health;
    public bool isdead;
    public bool iswait;
    public bool istake;
    public float wait_time;
    public float Cur_time;
    public Equipment_Name solt_name;
    public Transform take_parent;
    public Audio_player audio_play;
    public void inite_jump_zombie(Equipment_Name slot)
    {
        an.SetTrigger("full");
        cur_health = max_health;
        isdead = false;
        iswait = false;
        istake = false;
        solt_name = slot;
        Cur_time = wait_time;
        // take_parent starts on the equip layer and is switched to zombie when an item is taken or
        // the zombie dies.
        take_parent.gameObject.layer = LayerMask.NameToLayer("equip");
    }
    public void On_wait()
    {
        iswait = true;
    }
    public void Take_item()
    {
        if (isdead)
        {
            return;
        }
        istake = true;
        take_parent.gameObject.layer = LayerMask.NameToLayer("zombie");
        // The event key is "Clear_Slot" joined with the enum name of solt_name, so only the
        // listener for this slot receives take_parent.
        SigleManger<EventManager>.instatnce.InvokEvent<Transform>("Clear_Slot" + solt_name.ToString(), take_parent);
    }
    private void Update()
    {
        if(iswait&&!isdead)
        {
            Cur_time -= Time.deltaTime;
            if (Cur_time <= 0)
            {
                iswait = false;
                an.SetTrigger("take");
            }

        }
    }
    public void on_hit()
    {       
        if (isdead||istake)
        {
            return;
        }
        Debug.Log("hit");
        cur_health--;
        audio_play.playe_audio_flow_volum("hit");
        transform.DOShakePosition(0.2f, 0.4f, 10, 90, false, true, ShakeRandomnessMode.Full);
        // With max_health 3, the third hit reaches 0 and sets isdead before on_dead, so any later
        // hit returns early.
        if (cur_health<=0)
        {
            isdead = true;
            on_dead();
        }
    }
    public void on_dead()
    {
        if(istake)
        {
            return;
        }
        take_parent.gameObject.layer = LayerMask.NameToLayer("zombie");
        transform.DOShakeRotation(0.4f, 0.3f, 10, 90f, true);
        clear_item();
        // Moves 9 units up from the current position over one second; only when that finishes is
        // the hit trigger set and the zombie handed back to the pool.
        transform.DOMove(Vector3.up * 9f, 1f).SetRelative().onComplete = () =>
        {
            an.SetTrigger("hit");
            Return_jump_zombie();
        };
    }
    public void clear_item()
    {
        // Children are collected into a list first, so the loop does not enumerate take_parent
        // while return_Obj acts on its children.
        List<Transform> _temp = new List<Transform>();
        foreach (Transform trans in take_parent)
        {
            Debug.Log("child");
            _temp.Add(trans);
        }
        foreach (Transform i in _temp)
        {
            SigleManger_Mono<Spawn_Manager>.Instance.return_Obj(i.gameObject);
        }
    }
    public void Return_jump_zombie()
    {
        SigleManger_Mono<Zombie_Manager>.Instance.return_jump_zombie(this);
    }
}
