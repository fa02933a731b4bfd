/*
 * Keeps a fixed grid of draggable food_type.大蒜 items for one piece of equipment and refills it.
 * Inite_equipt sizes the slot array and subscribes Pop_dashuan to the "Pop_dashuan" event.
 * Food_Info raises that event with a slot index when its item is handed over or returned, and
 * Pop_dashuan then frees the slot and asks for a refill through Auto_Fill_Action. fill_Itme spawns
 * the missing items one at a time, each flying in from the 戴夫 equipment to its grid cell. Freezing
 * stops fill_Itme, Auto_Fill_Action and Clear_Dashuan from acting and locks every held item.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Dashuan_Contain : Equipment_Base
{
    /// <summary>
    /// Slot i holds the food whose food_id is i, or null when empty; item_count tracks how many
    /// slots are filled.
    /// </summary>
    public Food_Info[] dasuans; // 获得大蒜数组
    public float weith_gap;
    public float height_gap;
    public int item_count; // 物品数量
    public int max_count; // 最大物品数量
    public GameObject effect_obj;
    public override void Inite_equipt(Equipment_Data data)
    {
        base.Inite_equipt(data);
        // Allocating here drops any earlier references, so this must run before any fill; its
        // length bounds every slot loop below.
        dasuans = new Food_Info[max_count]; // 大蒜数量
        SigleManger<EventManager>.instatnce.AddEvent<int>("Pop_dashuan", Pop_dashuan);
        SigleManger<EventManager>.instatnce.InvokEvent("had_dashuan_equip");
    }
    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent<int>("Pop_dashuan", Pop_dashuan);
    }


    public override void fill_Itme()
    {
        base.fill_Itme();
        if (is_Frezon)
            return;
        // Example: max_count 6 with 2 held gives 4 spawns, one every 0.1 s through delay_fill.
        int fill_count = max_count - item_count;
        if (fill_count == 0)
            return;
        StartCoroutine(delay_fill(fill_count));
    }

    public IEnumerator delay_fill(int count)
    {
        for (int i = 0; i < count; i++)
        {
            fill_dashuan();
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// 生成大蒜
    /// </summary>
    public bool fill_dashuan()
    {
        for (int i = 0; i < dasuans.Length; i++)
        {
            if (dasuans[i] == null)
            {
                // Each call fills only the first empty slot and returns false when none is left;
                // the slot index becomes food_id so a later Pop_dashuan can find it.
                Food_Info food = SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_info(food_type.大蒜, transform);
                food.food_id = i;
                food.stop_Drag();
                dasuans[i] = food;
                var pos = Vector3.zero;
                // Slots form three columns by two rows: with weith_gap 0.5 and height_gap 0.6,
                // slot 5 sits at (1.0, 0.6) from the container; indexes past 5 keep a zero offset.
                switch (i)
                {
                    case 0:
                        pos = Vector3.zero;
                        break;
                    case 1:
                        pos = new Vector3(weith_gap, 0);
                        break;
                    case 2:
                        pos = new Vector3(weith_gap * 2, 0);
                        break;
                    case 3:
                        pos = new Vector3(0, height_gap);
                        break;
                    case 4:
                        pos = new Vector3(weith_gap, height_gap);
                        break;
                    case 5:
                        pos = new Vector3(weith_gap * 2, height_gap);
                        break;
                }
                Equipment_Base equipment_Base;
                SigleManger_Mono<Equipment_Manager>.Instance.Get_Equipment(Equipment_Name.戴夫, out equipment_Base);
                // The item starts at the 戴夫 equipment and tweens to its cell in 0.5 s with
                // dragging off. Drag is enabled and Orignal saved only on arrival, so a failed
                // drop returns it to this cell.
                food.transform.position = equipment_Base.transform.position;
                food.transform.DOMove(transform.position + pos, 0.5f).onComplete += () =>
                {
                    food.enbale_Drag();
                    food.Orignal = food.transform.position; // 生成结束之后更新位置
                };
                item_count++;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 弹出物品
    /// </summary>
    /// <param name="id"></param>
    public void Pop_dashuan(int id)
    {
        // A second pop for the same id finds null and does nothing; id must be a valid slot index.
        if (dasuans[id] != null)
        {
            SigleManger_Mono<Spawn_Manager>.Instance.return_Food(dasuans[id]);
            dasuans[id] = null;
            item_count--;
            Auto_Fill_Action();
        }
    }

    /// <summary>
    /// 重写自动生成方法
    /// </summary>
    public override void Auto_Fill_Action()
    {
        // A frozen container skips the base call too; auto_fill receives the number of empty
        // slots.
        if (is_Frezon)
            return;
        base.Auto_Fill_Action();
        int fill_count = max_count - item_count;
        if (fill_count > 0)
        {
            auto_fill?.Invoke(fill_count);
        }
    }

    /// <summary>
    /// 移除所有物品
    /// </summary>
    public override void Clear_Item()
    {
        base.Clear_Item();
        Clear_Dashuan();
        // Runs after the clear so the requested count covers every freed slot; while frozen, both
        // steps do nothing.
        Auto_Fill_Action();
    }
    public void Clear_Dashuan()
    {
        if (is_Frezon)
            return;
        for (int i = 0; i < dasuans.Length; i++)
        {
            if (dasuans[i] != null)
            {
                // The slot is emptied before Item_Fly, so the flying item goes straight back to
                // Spawn_Manager rather than through Pop_dashuan.
                item_count--;
                dasuans[i].Item_Fly();
                dasuans[i] = null;
            }
        }
    }


    /// <summary>
    /// 解除地刺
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
        // "equip" is the layer that Input_Manager's pointer overlap tests search, so the container
        // itself becomes hittable; Unlock_damage_state (when is_fire) and unfreezing put it back
        // on Default.
        if (Can_fire)
            gameObject.layer = LayerMask.NameToLayer("equip");
    }
    public override void destroy_Item()
    {
        base.destroy_Item();
        for (int i = 0; i < dasuans.Length; i++)
        {
            if (dasuans[i] != null)
            {
                dasuans[i].stop_Drag();
                // Return_food raises "Pop_dashuan" with this item's id, which frees the slot and
                // triggers a refill.
                dasuans[i].Return_food();
                break;
            }
        }
    }

    public override void Frezon_action(bool Is_frezon)
    {
        base.Frezon_action(Is_frezon);
        //遍历所有所有食物
        if (Is_frezon)
        {
            gameObject.layer = LayerMask.NameToLayer("equip");
            effect_obj.SetActive(true);
            for (int i = 0; i < dasuans.Length; i++)
            {
                if (dasuans[i] != null)
                {
                    dasuans[i].frezon_Item();
                }
            }
        }
        else
        {
            gameObject.layer = LayerMask.NameToLayer("Default");
            effect_obj.SetActive(false);
            for (int i = 0; i < dasuans.Length; i++)
            {
                if (dasuans[i] != null)
                {
                    dasuans[i].Unfrezon_Item();
                }
            }
        }
    }
}
