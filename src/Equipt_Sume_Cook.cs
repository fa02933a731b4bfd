/*
 * Runs a three-place grill for food items. Filling launches each food from the character's
 * position to an open place, where it starts a timed cook and only becomes draggable when it
 * lands. The "Pop_Sumer" event frees a place by index and returns the food to the pool. item_count
 * tracks occupied places, and any shortfall against max_count triggers an auto_fill request. Level
 * sets cook time and which level image shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class Equipt_Sume_Cook : Equipment_Base
{
    public Food_Info[] sumer_list;
    public float gap;
    /// <summary>
    /// 8 s by default; level 2 shortens it to 3 s.
    /// </summary>
    float cook_Time;
    public int item_count;
    public int max_count;
    public GameObject lv_1_image;
    public GameObject lv_2_image;
    public override void Inite_equipt(Equipment_Data data)
    {
        base.Inite_equipt(data);
        sumer_list = new Food_Info[3];
        SigleManger<EventManager>.instatnce.AddEvent<int>("Pop_Sumer" ,Pop_Sumer);
        // Announces to other listeners that this grill now exists.
        SigleManger<EventManager>.instatnce.InvokEvent("had_sumer_equip");
        cook_Time = 8f;
        if (equipment_lv==1)
        {
            lv_1_image.SetActive(true);
            lv_2_image.SetActive(false);
        }
        if (equipment_lv == 2)
        { 
            cook_Time = 3f;
            lv_1_image.SetActive(false);
            lv_2_image.SetActive(true);
        }

    }
    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent<int>("Pop_Sumer" ,Pop_Sumer);
    }
    public override void fill_Itme()
    {
        base.fill_Itme();
        if (is_Frezon)
        {
            return;
        }
        // Works out how many places to fill from the count shortfall. For example, max_count 3
        // with 1 item starts two staggered fills.
        int fill_count = max_count - item_count;//需要补充的数量；
        if (fill_count == 0 )
        {
            return;
        }
        StartCoroutine(delay_fill(fill_count));
    }
    
    /// <summary>
    /// Fills one place every 0.1 s. A fill fails silently once every place is taken.
    /// </summary>
    public IEnumerator delay_fill(int count)
    {
        for (int i = 0; i < count; i++)
        {
             fill_Sumer();
             yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Uses the first empty place. The food records that index as food_id so a later Pop_Sumer can
    /// find it. It starts at the character, lands at an x offset of (i-1)*gap plus 0.1, so place 0
    /// sits gap to the left and place 2 gap to the right. Dragging, cooking and the saved return
    /// position begin only on landing. The place and count are claimed at once, so a second fill
    /// during the flight picks the next place. Returns false when all places are full or the grill
    /// is frozen.
    /// </summary>
    public bool fill_Sumer()
    {
        if (is_Frezon)
        {
            return false;  
        }
        for (int i = 0; i < sumer_list.Length; i++)
        {
            if (sumer_list[i] ==null)
            {
                Food_Info newsumer = SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_info(food_type.阳光菇, transform);
                newsumer.food_id = i;
                newsumer.stop_Drag();
                SigleManger_Mono<Equipment_Manager>.Instance.Get_Equipment(Equipment_Name.戴夫, out Equipment_Base data);
                newsumer.transform.position = data.transform.position;
                newsumer.transform.DOMove(transform.position + Vector3.right * 0.1f + (i- 1)*gap* Vector3.right,0.5f).onComplete +=() =>
                {
                   newsumer.Sumer_obj.inite_sumer(cook_Time,newsumer.enbale_Drag);
                   audio_player.playe_random_audio("plan");
                   newsumer.Orignal = newsumer.transform.position;
                };
                sumer_list[i] = newsumer;
                item_count++;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A null place is ignored, so popping the same id twice changes nothing. After freeing, the
    /// grill asks to be refilled.
    /// </summary>
    public void Pop_Sumer(int id)
    {
        if (sumer_list[id]!=null)
        {
            sumer_list[id].Sumer_obj.on_Return();
            SigleManger_Mono<Spawn_Manager>.Instance.return_Food(sumer_list[id]);
            sumer_list[id] = null;
            item_count--;
            Auto_Fill_Action();
        }

    }

    /// <summary>
    /// Unlike the item slots, a shortfall of just one place already requests a refill.
    /// </summary>
    public override void Auto_Fill_Action()
    {
        if (is_Frezon)
        {
            return;
        }
        base.Auto_Fill_Action();
        int fill_count = max_count - item_count;
        if (fill_count > 0)
        {
            auto_fill?.Invoke(fill_count);
        }
    }

    public override void Clear_Item()
    {
        base.Clear_Item();
        Clear_All_sumer();
        Auto_Fill_Action();
    }

    /// <summary>
    /// Sends every placed food flying off and frees its place. While frozen, nothing is cleared.
    /// </summary>
    public void Clear_All_sumer()
    {
        if (is_Frezon)
        {
            return;
        }
        for (int i = 0;i < sumer_list.Length ;i++)
        {
            if (sumer_list[i] != null)
            {
                item_count--;
                sumer_list[i].Item_Fly();
                sumer_list[i] = null;
            }
        }
    }

    /// <summary>
    /// The grill returns to the "Default" layer while burning. Fire_Item and freezing move it to
    /// "equip".
    /// </summary>
    public override void Unlock_damage_state()
    {
        if (is_fire)
        {
            gameObject.layer = LayerMask.NameToLayer("Default");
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
    /// Acts only on the first occupied place found.
    /// </summary>
    public override void destroy_Item()
    {
        base.destroy_Item();
        for (int i = 0; i < sumer_list.Length; i++)
        {
            if (sumer_list[i] != null)
            {
                sumer_list[i].stop_Drag();
                sumer_list[i].Return_food();
                break;
            }
        }
    }
    /// <summary>
    /// Freezing stops each food's animator by setting its speed to 0, and thawing sets it back to
    /// 1. The layer swaps between "equip" and "Default" in step.
    /// </summary>
    public override void Frezon_action(bool Is_frezon)
    {
        base.Frezon_action(Is_frezon);
        if (Is_frezon)
        {
            gameObject.layer = LayerMask.NameToLayer("equip");
            for (int i = 0 ; i < sumer_list.Length;i++)
            {
                if (sumer_list[i] != null)
                {
                    sumer_list[i].Sumer_obj.an.speed = 0;
                }
            }
        }
        else
        {
            gameObject.layer = LayerMask.NameToLayer("Default");
            for (int i = 0; i < sumer_list.Length; i++)
            {
                if (sumer_list[i] != null)
                {
                    sumer_list[i].Sumer_obj.an.speed = 1;
                }
            }

        }
    }

}
