/*
 * Runs the zombie king's food-order phase. It builds a menu of food_Item entries, marks an entry
 * as served when the player delivers matching food, and hands control back to zombie_king when the
 * menu is cleared or patience runs out. inite_head starts or resumes a menu, and a new menu is
 * built only after the previous one was finished, raising stage_lv each time. Get_Item and
 * Get_Water each clear one entry and then call complite_order_state, which ends the level at stage
 * 3 or above and otherwise switches back to the body. on_skill_state is set and cleared by
 * animation events, and it delays that switch until exit_skill_state runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class king_head_anim_trigger : MonoBehaviour
{
    public zombie_king zombie_parent;

    /// <summary>
    /// Stage counter raised once per new menu in inite_head. It sets how many entries each food
    /// gets (2 at stage 1, 3 after), whether shawarma carries unfill items, and the level end at 3.
    /// </summary>
    public int stage_lv;

    /// <summary>
    /// Foods not yet picked for the current menu. inite_head refills it from
    /// Zombie_Manager.need_list and Random_Food shrinks it.
    /// </summary>
    public List<food_type> Random_list;

    public List<food_Item> order_menu;

    public Transform shawema_pool;

    public Transform dashuan_pool;

    public Transform Summugu_pool;

    public Transform water_pool;

    public GameObject food_cavans;

    public Color complite_color;

    public bool is_complite_order;

    //技能状态下会阻止完成上菜后直接换回body子的状态
    public bool on_skill_state;

    /// <summary>
    /// Set once the stage 3 menu is done, and it blocks any further head setup or body switching.
    /// </summary>
    public bool is_over;

    public Audio_player audio_play;

    private void Awake()
    {
        // Starting as complete makes the first inite_head build a menu and raise stage_lv, from 0
        // to 1 with the default value.
        is_complite_order = true;
    }

    #region 动画事件
    public void ice_trigger()
    {
        // Animation event forwarded to zombie_king, which calls
        // Equipment_Manager.Frezon_Random_equip.
        zombie_parent.frezon_food_item();
    }

    public void fire_trigger()
    {
        zombie_parent.Burst_food_item();
    }

    public void enter_skill_state()
    {
        on_skill_state = true;
    }

    /// <summary>
    /// If the menu was finished during the skill, complite_order_state skipped the switch back to
    /// the body, so the switch happens here instead, unless that menu ended the level.
    /// </summary>
    public void exit_skill_state()
    {
        on_skill_state = false;
        // Clears the busy flag that shoot_ice_state or shoot_fire_state set after Change_state, so
        // zombie_king can act again.
        zombie_parent.on_Run_action = false;
        if (is_complite_order && !is_over) zombie_parent.Complite_head_state();
    }

    public void complite_exit_state()
    {
        // change_body_part has already flipped the flags to the foot phase by now, so this only
        // swaps which part is visible and frees the state machine.
        if (zombie_parent.is_foot_state && !is_over)
        {
            zombie_parent.foot_part.SetActive(true);
            zombie_parent.head_part.SetActive(false);
            zombie_parent.on_Run_action = false;
        }
    }
    #endregion

    public void inite_head()
    {
        // Nothing is set up while the body is active or after the final menu.
        if (zombie_parent.is_foot_state || is_over) return;
        // Refreshed on every call, even when an unfinished menu is kept.
        Random_list = new List<food_type>(SigleManger_Mono<Zombie_Manager>.Instance.need_list);
        // After a timeout, end_head_state returns to the body without completing the menu, so the
        // old menu and stage_lv are kept and only the canvas is shown again.
        if (is_complite_order)
        {
            order_menu = new List<food_Item>();
            stage_lv++;
            is_complite_order = false;
            Order_Food();
        }
        food_cavans.SetActive(true);
        on_skill_state = false;
        // A skill set while the head was hidden never plays, so its busy flag is cleared here.
        zombie_parent.on_Run_action = false;
    }

    public food_type Random_Food()
    {
        food_type cur_food = SigleManger_Mono<Zombie_Manager>.Instance.Get_Random_food();
        // Draws again until the result is still in Random_list, then removes it, so the picks
        // within one menu are distinct.
        if (Random_list.Contains(cur_food))
        {
            Random_list.Remove(cur_food);
            return cur_food;
        }
        else
        {
            return Random_Food();
        }
    }

    public virtual void Order_Food()
    {
        // Shawarma first, then three drawn foods. For example, at stage 2 with unfill off and no
        // shawarma drawn, that gives 4 foods × 3 = 12 entries.
        add_shawema_to_menu();
        for (int i = 0; i < 3; i++)
        {
            add_food_to_menu(Random_Food());
        }
    }

    public Transform get_food_parent(food_type food)
    {
        switch (food)
        {
            case food_type.沙威玛:
                return shawema_pool;
            case food_type.大蒜:
                return dashuan_pool;
            case food_type.阳光菇:
                return Summugu_pool;
            case food_type.饮料:
                return water_pool;
            default:
                return shawema_pool;
        }
    }

    public creat_Item random_unfill()
    {
        creat_Item cur_unfill = creat_Item.Null;
        // Stage 1 shawarma never carries an unfill item. Later stages pick one at random from
        // Shawema_Manager.max_fill_item.
        if (stage_lv == 1) return cur_unfill;
        else cur_unfill = SigleManger_Mono<Shawema_Manager>.Instance.max_fill_item[UnityEngine.Random.Range(0,SigleManger_Mono<Shawema_Manager>.Instance.max_fill_item.Count)];
        return cur_unfill;
    }

    public void add_shawema_to_menu()
    {
        if (!SigleManger_Mono<Shawema_Manager>.Instance.unfill_shawema) add_food_to_menu(food_type.沙威玛);
        else
        {
            // Unfill shawarma gets 4 entries at stage 3 and 3 otherwise, and each entry gets its
            // own random unfill item.
            int loop=stage_lv == 3 ? 4 : 3;
            for (int j = 0; j < loop; j++)
            {
                // A served entry (food_name NUll) is reused through Set_Data before a new
                // food_Item is appended.
                if (order_menu.Find(i => i.food_name == food_type.NUll)!=null)
                {
                    order_menu.Find(i=>i.food_name == food_type.NUll).Set_Data(food_type.沙威玛,SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_image(food_type.沙威玛,get_food_parent(food_type.沙威玛),water_type.caco, creat_Item.Null),random_unfill(),water_type.caco);

                }
                else
                {
                    order_menu.Add(new food_Item(food_type.沙威玛,SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_image(food_type.沙威玛,get_food_parent(food_type.沙威玛),water_type.caco,creat_Item.Null),random_unfill(),water_type.caco));
                }
            }
        }
    }

    public void add_food_to_menu(food_type food)
    {
        if (food == food_type.NUll) return;
        // Two entries per food at stage 1, three afterwards.
        int loop = stage_lv == 1 ? 2 : 3;
        if (food == food_type.饮料)
        {
            for (int j = 0; j < loop; j++)
            {
                // With water_mathci_lv_2 set, each drink is water_type 0 or 1 at random, since the
                // int Range's upper bound is exclusive. Otherwise every drink is caco.
                water_type water = SigleManger_Mono<Equipment_Manager>.Instance.water_mathci_lv_2 ? (water_type)UnityEngine.Random.Range(0, 2) : water_type.caco;
                if (order_menu.Find(i => i.food_name == food_type.NUll) != null)
                {
                    order_menu.Find(i => i.food_name == food_type.NUll).Set_Data(food, SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_image(food, get_food_parent(food),water_type.caco,creat_Item.Null), water);
                }
                else
                {
                    order_menu.Add(new food_Item(food, SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_image(food, get_food_parent(food),water, creat_Item.Null),water));
                }
            }
        }
        else
        {
            for (int j = 0; j < loop; j++)
            {
                if (order_menu.Find(i => i.food_name == food_type.NUll) != null)
                {
                    order_menu.Find(i => i.food_name == food_type.NUll).Set_Data(food, SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_image(food, get_food_parent(food), water_type.caco,creat_Item.Null), creat_Item.Null, water_type.caco);
                }
                else
                {
                    order_menu.Add(new food_Item(food, SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_image(food, get_food_parent(food),water_type.caco, creat_Item.Null), creat_Item.Null, water_type.caco));
                }
            }
        }
    }

    public bool Get_Water(water_type water)
    {
        // Serves the first drink entry with a matching water type. A served entry is tinted with
        // complite_color and renamed NUll, so no later lookup matches it. Returns false with no
        // side effects when nothing matches.
        foreach (var cur_water in order_menu)
        {
            if (cur_water.food_name == food_type.饮料 && cur_water.water_typ == water)
            {
                cur_water.food_icon.color = complite_color;
                cur_water.food_name = food_type.NUll;
                audio_play.playe_audio("eat");
                complite_order_state();
                return true;
            }
        }
        return false;
    }

    public virtual bool Get_Item(food_type food,List<creat_Item> unfill_item = null, bool isunfill_shawma = false, bool ishite = false)
    {
        if (food == food_type.沙威玛)
        {
            if (order_menu.Find(i => i.food_name == food_type.沙威玛) != null)
            {
                audio_play.playe_audio("eat");
                food_Item target = null;
                // When isunfill_shawma is true, unfill_item must have at least one element,
                // because unfill_item[0] is read for every unfill entry that is checked.
                if (isunfill_shawma)
                {
                    // Prefers an unfill entry whose unfill equals the delivered item, and falls
                    // back to any shawarma entry.
                    foreach (var cur_shawams in order_menu.FindAll(i => i.food_name == food_type.沙威玛))
                    {
                        if (cur_shawams.is_unfill_shawema)
                        {
                            if (unfill_item[0] == cur_shawams.unfill)
                            {
                                target = cur_shawams;
                            }

                            if (target != null) break;
                        }
                    }
                    if (target == null) target = order_menu.Find(i => i.food_name == food_type.沙威玛);
                }
                else
                {
                    // A plain shawarma prefers a plain entry and falls back to an unfill one.
                    foreach (var cur_shawams in order_menu.FindAll(i => i.food_name == food_type.沙威玛))
                    {
                        if (!cur_shawams.is_unfill_shawema)
                        {
                            target = cur_shawams;
                            break;
                        }
                    }
                    if (target == null) target = order_menu.Find(i => i.food_name == food_type.沙威玛);
                }
                target.food_icon.color = complite_color;
                target.food_name = food_type.NUll;
                complite_order_state();
                return true;
            }
            return false;
        }
        else
        {
            // Any other food clears the first entry of that type.
            foreach (var itme in order_menu)
            {
                if (itme.food_name == food)
                {
                    audio_play.playe_audio("eat");

                    itme.food_icon.color = complite_color;
                    itme.food_name = food_type.NUll;
                    complite_order_state();
                    return true;
                }
            }
        }
        return false;
    }

    public virtual void complite_order_state()
    {
        foreach (var item in order_menu)
        {
            // An entry not yet NUll means the menu is still open.
            if (item.food_name != food_type.NUll) return;
        }
        foreach (var item in order_menu)
        {
            item.clear_list();
        }

        is_complite_order = true;
        food_cavans.SetActive(false);
        // Final menu: ends the game flag, plays the head exit with a 99 s cooldown and starts the
        // reward sequence.
        if (stage_lv >= 3)
        {
            is_over = true;
            SigleManger_Mono<Game_Manager>.Instance.is_end = true;
            zombie_parent.Complite_head_state(true);
            SigleManger_Mono<Audio_Manager>.Instance.pause_bgm();
            audio_play.playe_audio("wine");
            StartCoroutine(wine_anim());
        }

        else if(!on_skill_state) zombie_parent.Complite_head_state();
    }

    public IEnumerator wine_anim()
    {
        // Four spawns half a second apart, so the cup appears about 2 seconds after the last item
        // is served.
        for (int i = 0; i < 4; i++)
        {
            SigleManger_Mono<Spawn_Manager>.Instance.spawn_diadamnd(this.transform.position);
            yield return new WaitForSeconds(.5f);
        }
        SigleManger_Mono<Zombie_Manager>.Instance.show_wine_cup();
    }

    public void end_head_state()
    {
        // Called by zombie_king.Update once the patience bar is full and nothing is playing.
        // During a skill it does nothing, and Update calls it again on later frames.
        if (!on_skill_state)
        {
            // Below stage 3, a timeout only returns to the body and leaves the menu unfinished.
            if(stage_lv>=3)
            {
                // The busy flag stops Update from calling this again, so the game is not ended
                // twice.
                zombie_parent.on_Run_action = true;
                if (is_complite_order)
                {
                    SigleManger_Mono<Game_Manager>.Instance.game_over(true, 5);
                }
                else
                {
                    SigleManger_Mono<Game_Manager>.Instance.game_over(false, 5);
                }
            }
            else zombie_parent.Complite_head_state();
        }
    }
}
