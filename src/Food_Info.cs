/*
 * A food item that is dragged onto zombies and either hands itself over or goes back. Find_Zombie
 * searches a small circle on the "zombie" layer and offers the food through sell_food. On
 * acceptance it raises the event matching its type with food_id or its drink type, so the owning
 * container frees the slot; on rejection it tweens back to Orignal. Drag is switched through the
 * input_contol in inpute, and isfrezon keeps it off while frozen. The dont_fills, unfill_shawema
 * and is_hit fields carry a wrap's state into sell_shawema.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Food_Info : MonoBehaviour
{
    public food_type type;
    public GameObject dont_fill_part; // 不需要生成的物体
    public List<GameObject> item_icom;
    /// <summary>
    /// Holds the entries of Shawema_Manager.max_fill_item that were missing from the last
    /// set_dont_fill list.
    /// </summary>
    public List<creat_Item> dont_fills = new List<creat_Item>(); // 不被填充的物品
    public bool unfill_shawema; // 是否存在不填充的沙威玛
    public bool is_hit;  // 是否已经划过部分
    public int food_id;
    /// <summary>
    /// Home position, written when a spawn tween ends; return_Orinal tweens back here.
    /// </summary>
    public Vector3 Orignal; // 原始的位置
    public Sumer_food Sumer_obj;
    public Wate_food water_obj;
    public input_contol inpute; // 输入模块
    public water_type water; // 饮料类型
    public bool isfrezon; // 是否被冰冻
    public SpriteRenderer effect_item; // 特效物体
    #region  触发
    /// <summary>
    /// 触发吃食物
    /// </summary>
    /// <param name="zombie"></param>
    /// <returns></returns>
    public bool sell_food(Zombie_Base zombie)
    {
        // Drinks are matched by their water_type through Get_Water, and every other type by its
        // food_type through Get_Item; the zombie's answer is returned.
        if (type == food_type.饮料)
        {
            if (zombie.Get_Water(water))
            {
                return true;
            }
            return false;
        }
        if (zombie.Get_Item(type))
        {
            return true;
        }
        return false;
    }

    public bool sell_food(king_head_anim_trigger zombie)
    {
        if (type == food_type.饮料)
        {
            if (zombie.Get_Water(water))
            {
                return true;
            }
            return false;
        }
        if (zombie.Get_Item(type))
        {
            return true;
        }
        return false;
    }


    /// <summary>
    ///  沙威玛触发方式
    /// </summary>
    /// <returns></returns>
    public bool sell_shawema(king_head_anim_trigger zombie)
    {
        // Passes the wrap's state along with food_type.沙威玛; the result is the zombie's answer.
        if (zombie.Get_Item(food_type.沙威玛, dont_fills, unfill_shawema, is_hit))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 沙威玛触发方式
    /// </summary>
    /// <param name="zombie"></param>
    /// <returns></returns>
    public bool sell_shawema(Zombie_Base zombie)
    {
        if (zombie.Get_Item(food_type.沙威玛, dont_fills, unfill_shawema, is_hit))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 完成比赛部分
    /// </summary>
    public void complite_Hit()
    {
        // Stays true until set_dont_fill resets the wrap for its next use.
        is_hit = true;
    }

    #endregion

    /// <summary>
    /// 设置生成的物体
    /// </summary>
    public void set_dont_fill(List<creat_Item> fill_list)
    {
        //重置数值
        unfill_shawema = false;
        // Both flags reset first, so a reused item never keeps the previous list's state.
        is_hit = false;
        dont_fill_part.SetActive(false);
        dont_fills.Clear();
        // Set difference: with max_fill_item A, B, C, D and fill_list A, B, C, dont_fills becomes
        // D.
        foreach (var item in SigleManger_Mono<Shawema_Manager>.Instance.max_fill_item)
        {
            if (!fill_list.Contains(item))
            {
                dont_fills.Add(item);
            }
        }
        // When the manager's unfill_shawema is on and exactly one entry is missing, only that
        // entry's icon is shown. In the example, Count 1 and fill_list Count 3 = 4 - 1 both pass,
        // and item_icom[(int)D] stays on, so item_icom must follow the creat_Item order. A
        // duplicated list such as A, A, B leaves two entries missing and fails.
        if (SigleManger_Mono<Shawema_Manager>.Instance.unfill_shawema && dont_fills.Count == 1 && fill_list.Count == SigleManger_Mono<Shawema_Manager>.Instance.max_fill_item.Count - 1)
        {
            unfill_shawema = true;
            dont_fill_part.SetActive(true);
            foreach (var item in item_icom)
            {
                item.SetActive(false);
            }
            item_icom[(int)dont_fills[0]].SetActive(true);
        }
    }

    public void Find_Zombie()
    {
        // Only colliders within 0.3 units on the "zombie" layer are candidates, tried in the order
        // Physics2D returns them.
        Collider2D[] zombies = Physics2D.OverlapCircleAll(transform.position, 0.3f, LayerMask.GetMask("zombie"));
        if (SigleManger_Mono<Zombie_Manager>.Instance.is_zombie_king) //僵尸王
        {
            foreach (var col in zombies)
            {
                // In king mode each collider is tried as a king_head_anim_trigger first, then as a
                // Zombie_Base; the first acceptance ends the search.
                if (col.TryGetComponent<king_head_anim_trigger>(out king_head_anim_trigger king) && sell_food(king))
                {
                    switch (type)
                    {
                        case food_type.大蒜:
                            // Lets the container owning this slot free it, as in
                            // Dashuan_Contain.Pop_dashuan; the other types hand back food_id
                            // through "Pop_Sumer" or the drink type through "Return_coca_Cup".
                            SigleManger<EventManager>.instatnce.InvokEvent<int>("Pop_dashuan", food_id);
                            break;
                        case food_type.阳光菇:
                            SigleManger<EventManager>.instatnce.InvokEvent<int>("Pop_Sumer", food_id);
                            break;
                        case food_type.饮料:
                            SigleManger<EventManager>.instatnce.InvokEvent<water_type>("Return_coca_Cup", water);
                            break;
                    }
                    return;
                }
                if (col.TryGetComponent<Zombie_Base>(out Zombie_Base zombie) && sell_food(zombie))
                {
                    switch (type)
                    {
                        case food_type.大蒜:
                            SigleManger<EventManager>.instatnce.InvokEvent<int>("Pop_dashuan", food_id);
                            break;
                        case food_type.阳光菇:
                            SigleManger<EventManager>.instatnce.InvokEvent<int>("Pop_Sumer", food_id);
                            break;
                        case food_type.饮料:
                            SigleManger<EventManager>.instatnce.InvokEvent<water_type>("Return_coca_Cup", water);
                            break;
                    }
                    return;
                }
            }
            // No collider accepted, which includes an empty overlap, so the item goes home.
            return_Orinal();
        }
        else // 普通僵尸
        {
            foreach (var item in zombies)
            {
                if (item.TryGetComponent<Zombie_Base>(out Zombie_Base zombie) && sell_food(zombie))
                {
                    switch (type)
                    {
                        case food_type.大蒜:
                            SigleManger<EventManager>.instatnce.InvokEvent<int>("Pop_dashuan", food_id);
                            break;
                        case food_type.阳光菇:
                            SigleManger<EventManager>.instatnce.InvokEvent<int>("Pop_Sumer", food_id);
                            break;
                        case food_type.饮料:
                            SigleManger<EventManager>.instatnce.InvokEvent<water_type>("Return_coca_Cup", water);
                            break;
                    }
                    return;
                }
            }
            return_Orinal();
        }
    }
    /// <summary>
    ///  返回到原点
    /// </summary>
    public void return_Orinal()
    {
        // Drag stays off during the 0.3 s tween so the item cannot be grabbed mid-flight;
        // enbale_Drag then does nothing if the item froze meanwhile.
        stop_Drag();
        transform.DOMove(Orignal, 0.3f).onComplete += () =>
        {
            enbale_Drag();
        };
    }

    #region 对于输入的控制
    /// <summary>
    ///  底层拖动
    /// </summary>
    public void Drag_moth(Vector3 point)
    {
        transform.position = point;
    }
    public void stop_Drag()
    {
        inpute.stop_drag();
    }

    public void enbale_Drag()
    {
        // Tween callbacks also call this, so the check keeps a frozen item locked even when its
        // tween ends later.
        if (isfrezon)
            return;
        inpute.start_drag();
    }

    #endregion


    #region 一些返回方式
    /// <summary>
    /// 随机返回
    /// </summary>
    public void Item_Fly()
    {
        stop_Drag();
        // Random.Range with ints excludes the max, so the sideways offset is -1, 0 or 1.
        Vector3 pos = transform.position + Vector3.down * 5 + Vector3.right * Random.Range(-1, 2);
        // Jumps 3 to 5 units high in one hop over 1 s to a point 5 units below, then returns
        // directly to Spawn_Manager.
        transform.DOJump(pos, Random.Range(3f, 5f), 1, 1).onComplete += () =>
        {
            direct_Return_food();
        };
    }
    /// <summary>
    ///  直接收回
    /// </summary>
    public void direct_Return_food()
    {
        // Bypasses the events, so no container slot is freed here; Dashuan_Contain.Clear_Dashuan
        // clears the slot itself. 阳光菇 items also reset their Sumer_food first, and other types do
        // nothing.
        switch (type)
        {
            case food_type.大蒜:
                SigleManger_Mono<Spawn_Manager>.Instance.return_Food(this);
                break;
            case food_type.饮料:
                SigleManger_Mono<Spawn_Manager>.Instance.return_Food(this);
                break;
            case food_type.阳光菇:
                Sumer_obj.on_Return();
                SigleManger_Mono<Spawn_Manager>.Instance.return_Food(this);
                break;
        }
    }
    /// <summary>
    /// 回收食物
    /// </summary>
    public void Return_food()
    {
        // Unlike direct_Return_food, this goes through the events so the owner can free the slot.
        switch (type)
        {
            case food_type.大蒜:
                SigleManger<EventManager>.instatnce.InvokEvent<int>("Pop_dashuan", food_id);
                break;
            case food_type.饮料:
                SigleManger<EventManager>.instatnce.InvokEvent<water_type>("Return_coca_Cup", water);
                break;
            case food_type.阳光菇:
                SigleManger<EventManager>.instatnce.InvokEvent<int>("Pop_Sumer", food_id);
                break;
        }
    }

    #endregion

    #region 对冰冻的操作
    public void frezon_Item()
    {
        isfrezon = true;
        // Drinks also stop filling and swap the visible cup, chosen by water, to the frozen
        // material.
        if (type == food_type.饮料)
        {
            water_obj.on_Frezon();
            if (water == water_type.可乐)
            {
                water_obj.coca_cup.material = SigleManger_Mono<Equipment_Manager>.Instance.frezon_mate;
            }
            else
            {
                water_obj.coffe_cup.material = SigleManger_Mono<Equipment_Manager>.Instance.frezon_mate;
            }
        }
        stop_Drag();
    }
    public void Unfrezon_Item()
    {

        // Ignored unless frozen. isfrezon is cleared before enbale_Drag so that call is not
        // blocked; an unset effect_item ends the method before drag is restored.
        if (!isfrezon)
            return;
        isfrezon = false;
        if (effect_item == null)
            return;
        effect_item.material = SigleManger_Mono<Equipment_Manager>.Instance.normal_mate;
        enbale_Drag();
    }
    #endregion
}
