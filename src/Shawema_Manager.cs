/*
 * Runs the assembly flow for one table item and a fixed set of holding slots. add_Shaweima spawns
 * a shawema at a point, and add_Fill_Item and add_Shashi record distinct creat_Item values in
 * oncreat_fills. stack_Complite_Shawema then turns the table item into a com_shawema through
 * spawn_Comd_shawema, which hands over the fill list and clears the table state. The result goes
 * to the cook-slot equipment when it exists, or else to the first empty index of complite_list,
 * where index i is tied to shawema_shaders[i] for its position and highlight. Return_Shawema_sell,
 * Push_Hit_Shawema and Clear_Table_shawema later free or fill those slots and adjust the counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Linq;
public class Shawema_Manager : SigleManger_Mono<Shawema_Manager>
{
    public int max_Create_Shawema;     //已生成和未使用的函饼上限
    /// <summary>
    /// add_Shaweima raises this, Clear_Cur_Creat_Shawema lowers it and Clear_Table_shawema sets it
    /// to 0; once it reaches max_Create_Shawema, no new table item is spawned.
    /// </summary>
    public int Cur_Create_Shawema;     //已生成和未使用的函饼数量
    public int Max_Complite_Shawema;   //函饼场上数量上限
    /// <summary>
    /// spawn_Comd_shawema raises this on both the cook-slot path and the list path, but it is
    /// lowered only when a complite_list entry is sold or cleared.
    /// </summary>
    public int Cur_Complite_Shawema;    //函饼场上数量
    public float complite_shawema_gap;
    public shawema On_Creat_Shawema; //创建的函饼
    public com_shawema On_selecton;  //选中的函饼
    /// <summary>
    /// Index i pairs with shawema_shaders[i]: that shader's position is where slot i's item is
    /// moved, so shawema_shaders needs at least Max_Complite_Shawema entries.
    /// </summary>
    public com_shawema[] complite_list; //函饼列表
    public GameObject[] shawema_shaders; //放置函饼烤架的反馈图层
    public List<creat_Item> oncreat_fills;//生成函饼的填充物

    public int add_Fill_Count; //填充个数
    public List<creat_Item> max_fill_item;  //最多可以添加的填充物
    public bool unfill_shawema; //在僵尸关未解锁无饼底函饼

    public bool Auto_add_shawema;  //在烤架机械臂使用时检测是否可以生成下一个函饼
    void Start()
    {
        inite_Shaweima_manam(); 
    }
    public void inite_Shaweima_manam()
    {
        oncreat_fills = new List<creat_Item>();
        max_fill_item = new List<creat_Item>();
        max_fill_item.Add(creat_Item.卷心菜);
        max_fill_item.Add(creat_Item.玉米);
        max_fill_item.Add(creat_Item.玉米饼);
        max_fill_item.Add(creat_Item.豌豆);
        // The array length is fixed here from Max_Complite_Shawema; changing the max later does
        // not resize it.
        complite_list = new com_shawema[Max_Complite_Shawema];
        // In test mode unfill_shawema keeps its inspector value; otherwise it becomes true from
        // save day 5 onward.
        if (!SigleManger_Mono<Game_Manager>.Instance.is_test)
        {
            unfill_shawema = PersistentSingleton<System_ArchiveData_StoreData>.Instance.get_day() >= 5;
        }
        

    }
    public bool add_Fill_Item(creat_Item fill, Vector3 start_point)  //添加饼底触发的方法
    {
        if (On_Creat_Shawema == null || !On_Creat_Shawema.IS_inite)//检测是否有函饼出现
        {
            return false;
        }
        // Each fill counts once per table item; a repeat returns false with no animation.
        if (!oncreat_fills.Contains(fill))  //如果函饼没有重复添加
        {
            oncreat_fills.Add(fill);  //函饼添加饼底
            StartCoroutine(shoot_fill(fill, start_point));  //播放飞饼底出去的动画
            return true;
        }
        return false;
    }
    public IEnumerator shoot_fill(creat_Item fill,Vector3 start_point)
    {
        // A positive wait_fill_time makes shawema.Update set is_add_fill for 0.5 s, so
        // Complte_Shaweima refuses to stack while bullets are in flight.
        On_Creat_Shawema.wait_fill_time = 0.5f;
        // The target is read once, so both bullets fly to where the item stood when shooting
        // began.
        Vector3 fill_point = On_Creat_Shawema.transform.position;
        // Two bullets fire 0.1 s apart. add_fill_anim ignores a key it already has, so the second
        // bullet only plays the flight.
        for (int i = 0; i < 2; i++)
        {
            if (On_Creat_Shawema ==null)
            {
                yield break;
            }
            GameObject newfill = SigleManger_Mono<Spawn_Manager>.Instance.spawn_bullet(fill, On_Creat_Shawema.transform); //把子弹生成到函饼上
            newfill.transform.position = start_point;//把子弹的初始点设置为触发点
            newfill.transform.DOMove(fill_point, 0.3f).onComplete += () =>  
            {
                // The table item may have been stacked or cleared during the 0.3 s flight; the
                // bullet goes back to the pool either way.
                if (On_Creat_Shawema != null)
                {
                    On_Creat_Shawema.add_fill_anim(fill); //子弹统一回到函饼上触发添加饼底事件
                }
                SigleManger_Mono<Spawn_Manager>.Instance.return_Obj(newfill); //函饼上的子弹被回收 并进入待机状态

            };
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0.2f);
    }
    public bool add_Shashi(creat_Item fill)  //添加辣椒酱触发的方法 逻辑与添加饼底大致相同
    {
        // Unlike add_Fill_Item, there is no check that a table item exists and no animation; the
        // value only waits in oncreat_fills for spawn_Comd_shawema.
        if (!oncreat_fills.Contains(fill))
        {
            oncreat_fills.Add(fill);

            return true;

        }
        return false;
    }
    public bool add_Shaweima(Vector3 start_point) //生成新函饼
    {
        if (Cur_Create_Shawema >= max_Create_Shawema) //如果当前数量已经大于了函饼生成上限
        {

            return false;

        }
        // Leftover fills are cleared so the new table item starts empty.
        oncreat_fills.Clear();
        Cur_Create_Shawema++; //未生成过函饼 则当前函饼次数+1
        On_Creat_Shawema = SigleManger_Mono<Spawn_Manager>.Instance.spawn_Shawema(start_point); //生成新函饼填充点为start_point，记录函饼
        return true;
    }
    public com_shawema spawn_Comd_shawema() // 生成填饱函饼
    {
        com_shawema comd_Shawema = SigleManger_Mono<Spawn_Manager>.Instance.spawn_comd_Shawema(); //生成后厨的函饼
        // start_anim copies oncreat_fills before Clear_Cur_Creat_Shawema empties it, so this order
        // must be kept.
        comd_Shawema.start_anim(oncreat_fills); //函饼开始生成前的动画
        Clear_Cur_Creat_Shawema(); //函饼离桌
        Cur_Complite_Shawema++; //函饼数量++
        return comd_Shawema;
    }

    public bool stack_Complite_Shawema()  // 函饼离开生成桌的收集逻辑
    {
        com_shawema comd_shawema;
        // When the cook-slot equipment exists, only this path runs; complite_list is not touched
        // and Max_Complite_Shawema is not checked.
        if (SigleManger_Mono<Equipment_Manager>.Instance.Get_Equipment(Equipment_Name.烤盘, out Equipment_Base equiment_shawema)) //如果烤架已经生成出来
        {
            if ((equiment_shawema as Equipment_cook_slot).check_add_to_slot())  // 如果烤架可以添加函饼
            {
                 comd_shawema = spawn_Comd_shawema(); //生成填饱的函饼
                // The com_shawema is already spawned and counted before this add; if the add
                // fails, false is returned and that instance is left as spawned.
                if ((equiment_shawema as Equipment_cook_slot).add_shawema_slot(comd_shawema))  //如果添加函饼到烤架成功
                {
                    if (Auto_add_shawema) //判断是否是烤架有自动补上函饼的机制 有就触发Auto_spawn_Tacoo事件 来生成下一个函饼
                    {
                        SigleManger<EventManager>.instatnce.InvokEvent("Auto_spawn_Tacoo");
                    }
                    return true;
                }
                
                return false;

            }
            else
            {
                return false;
            }
        }
        if (Cur_Complite_Shawema >= Max_Complite_Shawema)  //如果当前函饼数量已经大于函饼场内上限
        {

            return false;

        }
        // The first null slot wins. For example, with slots [A, null, null] the new item goes to
        // index 1 and moves to shawema_shaders[1].
        for (int i = 0; i < complite_list.Length; i++)
        {
            if (complite_list[i] == null)
            {
                comd_shawema = spawn_Comd_shawema(); //生成填饱的函饼
                // inite_comd_shawema runs only after the 0.4 s move, so dragging is enabled and
                // orignle is recorded at the slot position, not at the spawn point.
                comd_shawema.transform.DOMove(shawema_shaders[i].transform.position, 0.4f).onComplete += () =>  //相应函饼移动到指定的预制体位置
                   {
                       comd_shawema.inite_comd_shawema(); //拖动函饼使其可以放置到烤架上
                   };
                complite_list[i] = comd_shawema;
                if (Auto_add_shawema)
                {
                    SigleManger<EventManager>.instatnce.InvokEvent("Auto_spawn_Tacoo"); //判断是否是烤架有自动补上函饼的机制 有就触发Auto_spawn_Tacoo事件 来生成下一个函饼
                }
                return true;
            }
        }
        // Reached when the count is below the max but every slot is occupied.
        Debug.LogError("Shawema_Manager/stack_Complite_Shawema");
        return false;

    }

    public void hid_all_shader() //隐藏所有灭火器，填饱的函饼能放置的地点
    {
        foreach (var item in shawema_shaders)
        {
            item.SetActive(false);
        }
    }

    public void show_can_put_shader()  //生成显示填饱函饼能放置的地点的色块
    {
        // Only the first free slot's shader is shown; if no slot is free, all stay hidden.
        int index = -1;
        for (int i = 0; i < complite_list.Length; i++)
        {
            if (complite_list[i] == null)
            {
                index = i;
                break;
            }
        }
        hid_all_shader();
        if (index >= 0)
        {
            shawema_shaders[index].SetActive(true);
        }
    }

    public void Return_Shawema_sell(com_shawema comd_shawema)  //当玩家拖动售卖函饼
    {
        int index = -1;
        // Matching is by reference.
        for (int i = 0; i < complite_list.Length; i++)  //遍历场内函饼，如果函饼属性都不一样返回的索引是-1，如果是烤架上的，返回的索引值不是-1
        {
            if (complite_list[i] == comd_shawema)
            {
                index = i;
                break;
            }
        }
        
        // An item that is not in the list is treated as a cook-slot item; Exit_Hit_state raises
        // remove_shawema_slot for it.
        if (index < 0)  //返回-1，若为烤完的
        {
            comd_shawema.Exit_Hit_state();
            hid_all_shader();
        }
        else  //返回被拖动的函饼的索引值
        {
            Cur_Complite_Shawema--;  //场内见面数量--
            complite_list[index] = null; //数据库的函饼数据清除
        }
        // Both branches send the item to the pool.
        SigleManger_Mono<Spawn_Manager>.Instance.Retun_comd_Shawema(comd_shawema);  //函饼返回池子


    }
    public bool Push_Hit_Shawema(com_shawema comd_shawema) //烤函饼判定
    {
        hid_all_shader(); //关闭函饼占位指示图
        for (int i = 0; i < complite_list.Length; i++)  //遍历函饼烤架状况
        {
            if (complite_list[i] == null)  //如果有空的烤位
            {
                // The slot is reserved at once while the 0.4 s tween is still running;
                // Cur_Complite_Shawema is not changed here.
                comd_shawema.transform.DOMove(shawema_shaders[i].transform.position, 0.4f); //函饼进入烤架0.4s
                comd_shawema.orignle = shawema_shaders[i].transform.position;  //函饼记录烤架位置已用于函饼返回烤架
                complite_list[i] = comd_shawema; //将函饼放入烤架的数据列表中
                return true;
            }
        }
        return false;  //如果没有空的就反回
    }


    public void Clear_Cur_Creat_Shawema() // 函饼桌子上没函饼
    {
        Cur_Create_Shawema--; // 函饼去烤架了(当前函饼数量--)
        oncreat_fills.Clear();  // 函饼饼底清空
        On_Creat_Shawema = null; //桌上无函饼
    }
    public void Clear_Table_shawema()  // 所有函饼被僵尸吃了或者使用了厨师灭火
    {
        // Each occupied slot sends its item flying and lowers the count by one.
        for (int i = 0; i < complite_list.Length; i++)
        {
            if (complite_list[i] != null)
            {
                Cur_Complite_Shawema--;
                complite_list[i].Item_fly();
                complite_list[i] = null;
            }
        }
        Cur_Create_Shawema = 0; 
        if (On_Creat_Shawema != null)
        {
            On_Creat_Shawema.Item_fly();
            On_Creat_Shawema = null;
            // The auto-spawn event fires only when a table item existed.
            if (Auto_add_shawema)
            {
                SigleManger<EventManager>.instatnce.InvokEvent("Auto_spawn_Tacoo");
            }
        }
    }

}
