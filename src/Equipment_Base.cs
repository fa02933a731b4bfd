/*
 * Base class for equipment that can burn or freeze. Fire_Item sets the burning state, and Update
 * then calls destroy_Item at a fixed interval. frezon_state freezes the item and swaps its sprites
 * to the frozen material. Unlock_damage_state puts out fire and counts hits until a freeze breaks.
 * Burning and freezing cancel each other, and subclasses fill in the item hooks, which are empty
 * here.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Equipment_Base : MonoBehaviour
{
    public Equipment_Name equip_name;
    public int equipment_lv;
    public bool isActive;
    /// <summary>
    ///自动调用这个
    /// </summary>
    public UnityEngine.Events.UnityEvent<int> auto_fill;

    public bool is_fire;
    public bool is_Frezon;
    public bool Can_fire;
    public bool Can_Frezon;

    public float Burst_time;
    public float last_burst_time;

    public int frezon_hit_count;
    public List<SpriteRenderer> effect_sprite;
    public GameObject cur_fire_vxf;

    public Audio_player audio_player;
    //初始化装备数据和相关的信息
    public virtual void Inite_equipt(Equipment_Data data)
    {
        equipment_lv = data.Equit_Lv;
        equip_name = data.Name;
    }
    //设置自动产出
    public virtual void Set_Auto()
    {
        // Auto output starts through the Auto_Fill_Action hook, which does nothing unless a
        // subclass overrides it.
        Auto_Fill_Action();
    }
    //装备者ide行为
    public virtual void equipt_Action()
    {
        
    }
    //装备者ide行为
    public virtual void equipt_Action(creat_Item item_name)
    {    
    }
    public virtual void fill_Itme()
    {

    }
    //清理掉岗位上所有的食物
    public virtual void Clear_Item()
    {

    }
    //自动产出的
    public virtual void Auto_Fill_Action()
    {
    }
    public virtual void Update()
    {
        if (is_fire)
        {
            // With Burst_time 2 and ignition at time 10, last_burst_time starts at 11.
            // destroy_Item therefore first runs after 13, then every 2 seconds.
            if (Time.time > last_burst_time + Burst_time)
            {
                last_burst_time = Time.time;
                destroy_Item();
            }
        }
    }
    //--------冻住解除---------
    public virtual void Unlock_damage_state()
    {
        // Any call puts out an active fire and returns its effect to the pool, including a call on
        // an item that is only frozen.
        if (is_fire)
        {
            is_fire = false;
            if (cur_fire_vxf != null)
            {
                SigleManger_Mono<Spawn_Manager>.Instance.return_Obj(cur_fire_vxf);
            }          
        }
        if (is_Frezon)
        {
            transform.DOShakePosition(0.2f, 0.2f, 10, 90f, false,true);
            frezon_hit_count++;
            // A freeze breaks on the eighth hit counted since it started or was last refreshed.
            if (frezon_hit_count >= 8)
            {
                is_Frezon = false;
                Frezon_action(false);
            }
        }
     
    }
    //--------冻住状态---------
    public void frezon_state()
    {
        if (Can_fire)
        {
            if (is_fire)
            {
                is_fire = false;
                if (cur_fire_vxf != null)
                {
                    SigleManger_Mono<Spawn_Manager>.Instance.return_Obj(cur_fire_vxf);
                }
            }

        }
        if (Can_Frezon)
        {

            if (is_Frezon)
            {
                // Freezing again while already frozen only resets the hit count, so eight fresh
                // hits are needed.
                frezon_hit_count = 0;
                return;

            }
            is_Frezon = true;
            Frezon_action(true);
        }
    }

    //----------燃烧状态----------------
    public virtual void Fire_Item()
    {

        if (Can_fire)
        {
            // Fire thaws frozen equipment first, so on equipment that can also burn, the
            // Can_Frezon branch below finds is_Frezon already cleared.
            if (is_Frezon)
            {
                is_Frezon = false;
                Frezon_action(false);
            }
            if (is_fire)
            {
                return;
            }
            cur_fire_vxf =SigleManger_Mono<Spawn_Manager>.Instance.spawn_fire_Vxf(transform);
            cur_fire_vxf.transform.localPosition = Vector3.zero;

            is_fire = true;
            last_burst_time = Time.time + 1;
        }
        // Equipment that can freeze but not burn is only thawed here.
        if (Can_Frezon)
        {
            if (is_Frezon)
            {
                is_Frezon = false;
                Frezon_action(false);
                frezon_hit_count = 0;
            }
        }


    }
    public virtual void destroy_Item()
    {
    }
    public virtual void Frezon_action(bool Is_frezon)
    {
        if (Is_frezon)
        {
            // Only sprites whose objects are active get the new material; hidden ones keep the
            // material they had.
            foreach (SpriteRenderer i in effect_sprite)
            {
                if (i.gameObject.activeSelf)
                {
                    i.material = SigleManger_Mono<Equipment_Manager>.Instance.frezon_mate;
                }
            }
            
        }
        else
        {
            frezon_hit_count = 0;
            foreach (SpriteRenderer i in effect_sprite)
            {
                if (i.gameObject.activeSelf)
                {
                    i.material = SigleManger_Mono<Equipment_Manager>.Instance.normal_mate;
                }
            }
        }
    }
}
