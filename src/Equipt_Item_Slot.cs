/*
 * Runs a supply slot that holds a stack of items the player taps to pass into the shawema.
 * Restocking goes through fill_Itme. Most slots grow a Plan_shoot plant at plant_point, whose
 * behaviour lies outside this class; one slot type instead adds a visible item directly.
 * Itme_Count and the fill_items stack move together: each add pushes a spawned object and each
 * removal pops one. Whenever items leave, Auto_Fill_Action may request a refill through auto_fill.
 * At level 3 the pea slot restarts its plant's shooting once stock drops to 2 or fewer.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Equipt_Item_Slot : Equipment_Base
{
    public creat_Item fill_Object;
    public int Itme_Count;
    public int Max_Count;
    public Transform plant_point; //植物预测点
    public Plan_shoot Plan;
    public Stack<GameObject> fill_items;
    /// <summary>
    /// Offset from the slot position where the stacked items begin.
    /// </summary>
    public Vector3 stack_point;
    public Vector2 gap_size;
    public float row_offset;
    public bool is_auto;
    public Transform slot_image;
    /// <summary>
    /// Position saved at init. The shake feedback resets to it so repeated shakes do not drift.
    /// </summary>
    public Vector3 orignal_point;

    public bool IsMax
    {
        get
        {
            return Itme_Count >= Max_Count;
        }
    }

    public override void Inite_equipt(Equipment_Data data)
    {
        base.Inite_equipt(data);
        // Must be recorded before any shake can happen.
        orignal_point = transform.position;
        inite_Slot();
        Itme_Count = 0;
        fill_items = new Stack<GameObject>();
        if (Plan != null &&Plan.self_inite)
        {

            Plan.inite_plan(equipment_lv);

        }
        // Each slot speeds zombie spawning by 0.05 per level, so a level 2 slot passes 0.1.
        SigleManger_Mono<Zombie_Manager>.Instance.Up_Spawn_Cd(equipment_lv*0.05f);
        // The event name includes equip_name, so each slot hears only its own clear request.
        SigleManger<EventManager>.instatnce.AddEvent<Transform>("Clear_Slot" + equip_name.ToString(), Clear_Slot);
        if (data.Equit_Lv==3&& equip_name== Equipment_Name.豌豆槽 && Plan != null)
        {
            is_auto = true;
            Plan.an.SetBool("shoot", true);
            this.Plan.shoot_item();
        }
    }

    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent<Transform>("Clear_Slot" + equip_name.ToString(), Clear_Slot);
    }

    /// <summary>
    /// Maps the slot's name to the item it supplies. Names not listed keep whatever fill_Object was
    /// assigned in the inspector.
    /// </summary>
    public virtual void inite_Slot()
    {
        switch (equip_name)
        {
            case Equipment_Name.豌豆槽:
                fill_Object = creat_Item.豌豆;
                break;
            case Equipment_Name.玉米槽:
                fill_Object = creat_Item.玉米;
                break;
            case Equipment_Name.卷心菜槽:
                this.fill_Object = creat_Item.卷心菜;
                break;
            default:
                break;
        }
    }
    public override void fill_Itme()
    {
        base.fill_Itme();
        if (is_Frezon)
        {
            return;
        }
        // This slot type stocks items directly instead of growing a plant.
        if (this.equip_name == Equipment_Name.玉米饼槽)
        {
            Add_Item();
            return;
        }
        spawn_Plan();
    }

    /// <summary>
    /// With no stock or while frozen, the slot halts any running tween, snaps back to orignal_point
    /// and shakes. The same happens when Shawema_Manager refuses the item. An item is removed only
    /// after the manager accepts it.
    /// </summary>
    public override void equipt_Action()
    {
        base.equipt_Action();
        if (Itme_Count < 1 || is_Frezon)
        {
            transform.DOPause();
            transform.position = orignal_point;
            transform.DOShakePosition(0.7f, 0.2f);
            return;
        }
        
        if (SigleManger_Mono<Shawema_Manager>.Instance.add_Fill_Item(fill_Object ,transform.position))
        {
            Remove_Item();
            audio_player.playe_audio("click");
            slot_image.DOPunchScale(Vector3.one*0.1f, .2f, 1,1);
        }
        else
        {
            transform.DOPause() ;
            transform.position = orignal_point;
            transform.DOShakePosition(0.7f, 0.2f);
        }

    }


    /// <summary>
    /// The plant prefab is loaded once from the "Plan/" resource folder, named after fill_Object,
    /// and then reused. A plant that is still playing is left alone, so repeated fills do not
    /// restart it.
    /// </summary>
    public void spawn_Plan()
    {
        if (Plan==null)
        {
          Plan = Instantiate(Resources.Load<Plan_shoot>("Plan/" +fill_Object.ToString()));
        }
        if (!Plan.isplay)
        {
            if (audio_player != null)
            {
              audio_player.playe_audio("plan");
            }

            Plan.transform.SetParent(plant_point);
            Plan.transform.localPosition = Vector3.zero;
            Plan.inite_plan(fill_Object,transform.position ,this , equipment_lv);
        }
    }

    public bool plan_is_play()
    {
        if (Plan==null)
        {
            return false;
        }
        return Plan.isplay;
    }

    public void Add_Item()
    {
        if (is_Frezon)
        {
            return;
        }
        if (!IsMax)
        {
            Itme_Count ++;
            Push_fill();
        }
    }

    public void Push_fill()
    {
        var fill_Item = SigleManger_Mono<Spawn_Manager>.Instance.spawn_bullet(fill_Object ,this.transform);
        // Lays items in rows of three. id runs 1 to 3 within a row, and row is the zero-based row.
        // Count 3 gives row 0, id 3; count 4 gives row 1, id 1; count 6 gives row 1, id 3. Each
        // row shifts by row_offset along x and gap_size.y along y. Later rows and ids get a
        // smaller z, so newer items sit in front.
        int row = Itme_Count >3 ?(Itme_Count %3==0? Itme_Count/3-1: (Itme_Count - (Itme_Count %3))/3): 0;
        int id = Itme_Count %3==0?3: Itme_Count %3;
        fill_Item.transform.position = this.transform.position + stack_point + new Vector3(gap_size.x * id + row_offset *row,gap_size.y*row, row * -0.1f +id*-0.01f) ;
        fill_items.Push(fill_Item);
    }
    /// <summary>
    /// Returns the top object to the pool. Callers keep Itme_Count in step.
    /// </summary>
    public void Pop_fill()
    {
        SigleManger_Mono<Spawn_Manager>.Instance.return_Obj(fill_items.Pop());
    }

    public void Remove_Item()
    {
        if (Itme_Count >0)
        {
            Itme_Count --;
            Pop_fill();
            if (is_auto)
            {
                if (Itme_Count <=2)
                {
                    Plan.an.SetBool("shoot", true);
                    Plan.shoot_item();
                }
            }
            Auto_Fill_Action();
        }
    }
    /// <summary>
    /// Empties the whole stack, reparenting each object under parent instead of returning it to the
    /// pool. The count drops once per object. Frozen slots ignore the request.
    /// </summary>
    public void Clear_Slot(Transform parent)
    {
        if (is_Frezon)
        {
            return;
        }
        int item_count = fill_items.Count;
        for (int i = 0;i < item_count ;i++)
        {
            Itme_Count--;
           var item = fill_items.Pop();
           item.transform.SetParent(parent);
        }
        if (is_auto)
        {
            if (Itme_Count  <= 2)
            {
                Plan.an.SetBool("shoot", true);
                Plan.shoot_item();
            }
        }

        Auto_Fill_Action();
    }

    public override void Auto_Fill_Action()
    {

         base.Auto_Fill_Action();
        if (is_Frezon)
        {
            return;
        }
        // Asks for a refill only once at least six items are missing. For example, with Max_Count
        // 9, a refill is requested at 3 items but not at 4.
        int fill_count = Max_Count - Itme_Count;
        if (fill_count >=6)
        {
        auto_fill?.Invoke(fill_count);
        }
    }
    /// <summary>
    /// Destruction costs the slot one item and goes through the usual removal path.
    /// </summary>
    public override void destroy_Item()
    {
        base.destroy_Item();
        Remove_Item();
    }

    public override void Frezon_action(bool Is_frezon)
    {
        base.Frezon_action(Is_frezon);
        if (Is_frezon)
        {
            if (Plan != null)
            {
                Plan.Frezon_plan();
            }
        }
        else 
        {

            if (Plan != null)
            {
                Plan.UnFrezon_plan();
            }
            // On thaw, the slot checks right away whether a refill is due, since refills are
            // skipped while frozen.
            Auto_Fill_Action();
        }
    }
}
