/*
 * Runs a three-slot grill for shawema objects. Awake and OnDestroy hook two global events:
 * "remove_shawema_slot" frees a slot, and "update_burst_shawema" adjusts a counter of active
 * bursts. Update plays the "burst" sound whenever that counter is above zero. Trigger callbacks
 * watch colliders tagged "shawema_off" to set selection and cooking flags on the grill and on the
 * shawema. Inite_equipt must run before Update does any work, because it creates the queue and the
 * slot array.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Equipment_cook_slot : Equipment_Base
{
    public com_shawema[] cook_shawemas;
    public List<GameObject> shawema_shader;
    public int put_number;
    public bool onselecton;
    /// <summary>
    /// Used only as a counter: every entry is 1, and only Count is read.
    /// </summary>
    public Queue<int> Burst_shawema;
    /// <summary>
    /// Stays false until Inite_equipt runs, so Update does not touch the null queue before then.
    /// </summary>
    public bool is_inite;

    private void Awake()
    {
        SigleManger<EventManager>.instatnce.AddEvent<int>("remove_shawema_slot" ,remove_shawema_slot);
        SigleManger<EventManager>.instatnce.AddEvent<bool>("update_burst_shawema" ,update_burst_shawema);
    }
    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent<int>("remove_shawema_slot" ,remove_shawema_slot);
        SigleManger<EventManager>.instatnce.RemoveEvent<bool>("update_burst_shawema" ,update_burst_shawema);
    }

    public override void Inite_equipt(Equipment_Data data)
    {
        base.Inite_equipt(data);
        Burst_shawema = new Queue<int>();
        // -1 means no slot is highlighted. The exit handlers reset to this value.
        put_number = -1;
        cook_shawemas = new com_shawema[3];
        is_inite = true;
    }

    /// <summary>
    /// A true argument adds one burst and false removes one. Extra removes on an empty queue are
    /// ignored, so the count never goes below zero. When the last burst is removed, the current
    /// sound stops; it would otherwise keep looping from lister_burst_state.
    /// </summary>
    public void update_burst_shawema(bool isadd)
    {

        if (isadd)
        {
            Burst_shawema.Enqueue(1);
        }
        else 
        {
            if (Burst_shawema.Count == 0)
            {
                return;
            }
            Burst_shawema.Dequeue();
            if(  Burst_shawema.Count == 0)
            {
                audio_player.stop_cur_sxf();
            }
        }
    }

    /// <summary>
    /// The tagged collider is a child, so the com_shawema component is looked up on its parent. A
    /// shawema already in its hit state gets is_Cook_rage set on every physics step while it
    /// overlaps.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag=="shawema_off" )
        {
            if (collision.transform.parent.TryGetComponent<com_shawema>(out com_shawema shawema ))
            {
                if (shawema.is_hit)
                {
                    shawema.is_Cook_rage = true;
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("enter");
        if (collision.gameObject.tag == "shawema_off")
        {
            if (collision.transform.parent.TryGetComponent<com_shawema>(out com_shawema shawema))
            {
                // A shawema that is already cooking does not count as a new selection, so
                // onselecton stays unchanged.
                if (shawema.is_hit)
                {
                    return;
                }
            }
            onselecton = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log("exit");
        if (collision.gameObject.tag == "shawema_off")
        {
            if (collision.transform.parent.TryGetComponent<com_shawema>(out com_shawema shawema))
            {
                if (shawema.is_hit)
                {
                    shawema.is_Cook_rage = false;
                }
            }
            // Any tagged exit, whether cooking or not, clears selection and hides every slot
            // highlight, even those lit by shader_trigger.
            onselecton = false;
            put_number =-1;
            foreach (var item in shawema_shader)
            {

                item.SetActive(false);
            }
        }
    }

    public override void fill_Itme()
    {
        base.fill_Itme();
    }
    /// <summary>
    /// Reports whether at least one of the slots is empty, without reserving it.
    /// </summary>
    public bool check_add_to_slot()
    {
        for (int i = 0; i < cook_shawemas.Length; i++)
        {
            if (cook_shawemas[i]==null)
            {
                return  true;
            }
        }
        return false;
    }

    /// <summary>
    /// Puts the shawema in the first empty slot. It moves to that slot's shawema_shader position
    /// and rotates to 113 degrees on z over 0.5 s. Only when the rotation finishes does it call
    /// inite_comd_shawema and enter_hit_state. The immediate return keeps the captured i from
    /// changing before the callback reads it. shawema_shader needs at least as many entries as
    /// cook_shawemas. The method returns false when all slots are full.
    /// </summary>
    public bool add_shawema_slot(com_shawema shawema)
    {
        for (int i = 0; i < cook_shawemas.Length; i++)
        {
            if (cook_shawemas[i] ==null)
            {
                cook_shawemas[i] = shawema;
                shawema.transform.DOMove(shawema_shader[i].transform.position, 0.5f);
                shawema.transform.DORotate(Vector3.forward * 113, 0.5f).onComplete += () => {

                    shawema.inite_comd_shawema();
                    shawema.enter_hit_state(i);
                };

                return true;
            }
        }
       return false;
    }
    /// <summary>
    /// Expects id to index an occupied slot. The rotation is reset to zero before the reference is
    /// dropped, undoing the 113 degree tilt.
    /// </summary>
    public void remove_shawema_slot(int id)
    { 
        cook_shawemas[id].transform.localRotation = Quaternion.Euler(Vector3.zero) ;
        cook_shawemas[id] = null;
    }

    public override void Update()
    {
        base.Update();
        lister_burst_state();
    }

    public void lister_burst_state()
    {
         if (is_inite)
         {
             if (Burst_shawema.Count>0)
             {
                audio_player.playe_audio_solo("burst");
             }
         }
    }

    /// <summary>
    /// While burning, the grill is put back on the "cook" layer before the base state change.
    /// Fire_Item and freezing move it to "equip".
    /// </summary>
    public override void Unlock_damage_state()
    {
        if (is_fire)
        {
            gameObject.layer = LayerMask.NameToLayer("cook");
        }
        base.Unlock_damage_state();
    }

    public override void Fire_Item()
    {
        base.Fire_Item();
        if (Can_fire)
        {
            gameObject.layer = LayerMask.NameToLayer("equip");
        }
    }

    /// <summary>
    /// Handles only the first occupied slot found, then breaks, so one call removes at most one
    /// shawema. If that shawema was being dragged, the manager hides all highlights so none stay
    /// lit.
    /// </summary>
    public override void destroy_Item()
    {
        base.destroy_Item();
        for (int i = 0; i < cook_shawemas.Length; i++)
        {
            if (cook_shawemas[i] != null)
            {
                cook_shawemas[i].Return_Pool();
                if (cook_shawemas[i].is_drag)
                {
                    SigleManger_Mono<Shawema_Manager>.Instance.hid_all_shader();
                }
                cook_shawemas[i] = null;
                break;
            }

        }
    }

    /// <summary>
    /// Freezing moves the grill to the "equip" layer and freezes each placed shawema. Unfreezing
    /// restores the "cook" layer and unfreezes them.
    /// </summary>
    public override void Frezon_action(bool Is_frezon)
    {
        base.Frezon_action(Is_frezon);
        if (Is_frezon)
        {
            this.gameObject.layer = LayerMask.NameToLayer("equip");
            for (int i = 0; i < cook_shawemas.Length; i++)
            {
                if (cook_shawemas[i] != null)
                {
                    cook_shawemas[i].Frezon_shawema();
                }
            }
        }
        else
        {
            this.gameObject.layer = LayerMask.NameToLayer("cook");
            for (int i = 0; i < cook_shawemas.Length; i++)
            {
                if (cook_shawemas[i] != null)

                {
                    cook_shawemas[i].Unfrezon_shawema();
                }
            }
        
        }
    }
}
