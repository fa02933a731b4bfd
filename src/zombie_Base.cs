/*
 * Base behaviour for a pooled customer zombie. inite_Zombie resets it for a counter slot.
 * enter_shop shows its UI, plays the order panel tween and then builds a random order in
 * Order_Food, filling order_menu with food_Item entries whose icons come from Spawn_Manager.
 * Served items arrive through Get_Item or Get_Water, which add to Sum_cost via Calculate_Cost,
 * tint the icon and mark the entry NUll; once every entry is NUll, complite_order_state pays and
 * leaves. While the zombie waits, Update raises the argue value each frame, triggering a sound, an
 * argue action and finally an angry exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Zombie_Base : MonoBehaviour
{
    public zombie_type type;
    public float max_arue_time;//最大争吵时间
    public float Max_argue_Value;//最大争吵值
    public float Cur_argue_Value;//当前争吵值
    public float event_argue_value;//触发争吵行为最大值
    public float Argue_pers;//争吵即时数
    public bool is_Argue;
    public bool is_Argue_auido;
    public bool push_Argue;
    public bool Is_Wait;
    public float satisfaction;//满意值
    public Color complite_color;  
    public Animator an;
    /// <summary>
    /// Entries marked NUll count as served; the add methods refill a NUll entry in place before
    /// appending a new one.
    /// </summary>
    public List<food_Item> order_menu;
    /// <summary>
    /// Lists the food types still open to Random_Food; each pick removes one, and the pools of the
    /// types left are hidden after ordering.
    /// </summary>
    public List<food_type> Random_list;
    public Image argue_slider;
    public Transform shawema_pool;
    public Transform dashuan_pool;
    public Transform Summugu_pool;
    public Transform water_pool;
    public GameObject UI_cavans;
    public Transform slider;
    public Transform need_panel;
    public int on_number;//僵尸编号
    /// <summary>
    /// This is the running total that Calculate_Cost adds to; it is passed to Spawn_Manager on
    /// payment.
    /// </summary>
    public int Sum_cost;
    public string order_text;
    public SpriteRenderer zombie_sprite;
    public Audio_player audio_play;
    /// <summary>
    /// Runs each time the zombie is taken for a counter. It makes a fresh order_menu, refills
    /// Random_list with the three non-shawema foods, clears the cost and text, and hides all four
    /// icon pools.
    /// </summary>
    public virtual void inite_Zombie(int counter_id)
    {
        order_menu = new List<food_Item>();
        if(zombie_sprite == null)
        {
            // When no sprite is assigned, the SpriteRenderer on the animator's object is used
            // instead.
            zombie_sprite = an.GetComponent<SpriteRenderer>();
        }
        Cur_argue_Value = 0;
        is_Argue = false;
        is_Argue_auido = false;
        push_Argue = false;
        zombie_sprite.flipX = false;
        transform.localScale = Vector3.one;
        zombie_sprite.sortingOrder = 0;
        change_anima("walk");
        on_number = counter_id;
        Sum_cost = 0;
        Random_list = new List<food_type>() { food_type.大蒜, food_type.饮料, food_type.阳光菇 };
        order_text = "";
        shawema_pool.gameObject.SetActive(false);
        dashuan_pool.gameObject.SetActive(false);
        Summugu_pool.gameObject.SetActive(false);
        water_pool.gameObject.SetActive(false);
    }
    #region 动画
    /// <summary>
    /// Only walk and idle are handled; any other name leaves the animator bools unchanged.
    /// </summary>
    public void change_anima(string anim)
    {
        switch (anim)
        {
            case "walk":
                an.SetBool("walk", true);
                an.SetBool("idle", false);
                break;
            case "idle":
                an.SetBool("walk", false);
                an.SetBool("idle", true);
                break;
        }
    }
    public void Need_panel_anim(UnityEngine.Events.UnityAction action)
    {

        // From() tweens from scale 0.1 and a -90 degree rotation back to the current values over
        // 0.2 seconds; action runs when the rotation tween finishes.
        slider.DOScale(0.1f, 0.2f).From();
        need_panel.DOScale(0.1f, 0.2f).From();
        need_panel.DORotate(Vector3.forward * -90, 0.2f).From().onComplete = () =>
        {
            action();
        };
    }
    #endregion
    #region 随机点菜
    /// <summary>
    /// Keeps drawing from Zombie_Manager until the food is still in Random_list, calling itself on
    /// each miss, then removes that food. Within one fill of Random_list, each side food is picked
    /// at most once.
    /// </summary>
    public food_type Random_Food()
    {
        var random_food = SigleManger_Mono<Zombie_Manager>.Instance.Get_Random_food();
        if (Random_list.Contains(random_food))
        {
            Random_list.Remove(random_food);
            return random_food;
        }
        else
            return Random_Food();
    }
    public virtual void Order_Food()
    {
        try
        {
            // food_Count_rate is read as percentage bands. The band for index i starts at the sum
            // of rates[1..i-1], and a roll inside it gives count i+1; rates[0] is not added.
            // Example with {50,30,20}: roll 20 gives 2, roll 40 gives 3 (30<40<50), and roll 60
            // falls in no band, so count stays 0 and only the shawema is ordered.
            List<float> rates = new List<float>(SigleManger_Mono<Zombie_Manager>.Instance.food_Count_rate);
            float band_start = 0;
            int count = 0;
            if (rates.Count < 2)
            {
                count = 1;
            }
            else
            {
                float roll = UnityEngine.Random.Range(0, 100);
                for (int i = 1; i < rates.Count; i++)
                {
                    band_start += i == 1 ? 0 : rates[i - 1];
                    if (band_start < roll && roll < rates[i] + band_start)
                    {
                        count = i + 1;
                    }
                }
            }

            add_shawema_to_menu();
            // count includes the shawema, so count-1 side foods are drawn, and each of them may
            // add one or two items.
            for (int i = 0; i < count - 1; i++)
            {
                add_food_to_menu(Random_Food());
            }
            // Every pool is shown, then the pools of side foods still in Random_list are hidden,
            // leaving the shawema pool and the pools of the drawn foods visible.
            shawema_pool.gameObject.SetActive(true);
            dashuan_pool.gameObject.SetActive(true);
            Summugu_pool.gameObject.SetActive(true);
            water_pool.gameObject.SetActive(true);
            foreach (var i in Random_list)
            {
                get_food_parent(i).gameObject.SetActive(false);
            }
        }
        catch (Exception _ex)
        {
            Debug.Log("erro" + _ex);
        }
    }
    /// <summary>
    /// Types not listed, including NUll, fall back to the shawema pool.
    /// </summary>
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
        }
        return shawema_pool;
    }
    /// <summary>
    /// 生成随机忌口
    /// </summary>
    /// <returns></returns>
    public creat_Item random_unfill()
    {
        creat_Item _result = creat_Item.Null;
        // Range(0,100) yields 0-99, so 21 values out of 100 (0 to 20) produce a removed-filling
        // request, picked uniformly from max_fill_item.
        if (UnityEngine.Random.Range(0, 100) <= 20)
        {
            _result = SigleManger_Mono<Shawema_Manager>.Instance.max_fill_item[UnityEngine.Random.Range(0, SigleManger_Mono<Shawema_Manager>.Instance.max_fill_item.Count)];
            return _result;
        }
        else
        {
            return _result;
        }
    }
    public void add_shawema_to_menu()
    {
        // Without unfill_shawema, the shawema goes through add_food_to_menu, which adds one or two
        // plain wraps. With it, one (60%) or two (40%) wraps are added, each with its own
        // random_unfill result.
        if (!SigleManger_Mono<Shawema_Manager>.Instance.unfill_shawema)
        {
            add_food_to_menu(food_type.沙威玛);
            return;
        }
        int count = (UnityEngine.Random.Range(0, 10) < 6) ? 1 : 2;
        for (int i = 0; i < count; i++)
        {
            creat_Item unfill = random_unfill();
            // A served (NUll) entry is refilled in place; otherwise a new entry is appended.
            if (order_menu.Find(i => i.food_name == food_type.NUll) != null) 
            {
                order_menu.Find(i => i.food_name == food_type.NUll).Set_Data(food_type.沙威玛, SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_image(food_type.沙威玛, get_food_parent(food_type.沙威玛), water_type.caco, unfill), unfill);
            }
            else
            {
                order_menu.Add(new food_Item(food_type.沙威玛, SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_image(food_type.沙威玛, get_food_parent(food_type.沙威玛), water_type.caco, unfill), unfill));
            }
        }
    }
    /// <summary>
    /// Drinks give 1 with chance 2/3 and 2 with 1/3; shawema, 大蒜 and 阳光菇 give 1 at 60% and 2 at
    /// 40%; any other type gives 0, so nothing is added.
    /// </summary>
    public int random_food_count(food_type food)
    {
        int count = 0;
        switch (food)
        {
            case food_type.饮料:
                count = (UnityEngine.Random.Range(0, 3) < 2) ? 1 : 2;
                break;
            case food_type.沙威玛:
            case food_type.大蒜:
            case food_type.阳光菇:
                count = (UnityEngine.Random.Range(0, 10) < 6) ? 1 : 2;
                break;
        }
        return count;
    }
    public void add_food_to_menu(food_type food)
    {
        if (food == food_type.NUll)
            return;
        int count = random_food_count(food);
        if (food == food_type.饮料)
        {
            for (int i = 0; i < count; i++)
            {
                // With water_mathci_lv_2 the drink type is the cast of 0 or 1 (the int upper bound
                // is exclusive); otherwise it is caco.
                water_type _water = (SigleManger_Mono<Equipment_Manager>.Instance.water_mathci_lv_2) ? (water_type)(UnityEngine.Random.Range(0, 2)) : water_type.caco;
                if (order_menu.Find(i => i.food_name == food_type.NUll) != null)
                {
                    order_menu.Find(i => i.food_name == food_type.NUll).Set_Data(food, SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_image(food, get_food_parent(food), water_type.caco), _water);
                }
                else
                {
                    order_menu.Add(new food_Item(food, SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_image(food, get_food_parent(food), _water), _water));
                }
            }
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                if (order_menu.Find(i => i.food_name == food_type.NUll) != null)
                {
                    order_menu.Find(i => i.food_name == food_type.NUll).Set_Data(food, SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_image(food, get_food_parent(food), water_type.caco));
                }
                else
                {
                    order_menu.Add(new food_Item(food, SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_image(food, get_food_parent(food), water_type.caco)));
                }
            }
        }
    }
    #endregion
    #region 进入商店
    /// <summary>
    /// Is_Wait starts the argue timer in Update at once, while the order itself is built only when
    /// the panel tween finishes.
    /// </summary>
    public virtual void enter_shop()
    {
        UI_cavans.SetActive(true);
        change_anima("idle");
        Is_Wait = true;
        Need_panel_anim(Order_Food);
    }
    #endregion
    #region 退出商店
    /// <summary>
    /// Returns every icon through clear_list, flips the sprite and moves it 0.8 up while scaling to
    /// 0.8 over half a second. Only after the scale tween is the zombie handed back to
    /// Zombie_Manager. sortingOrder -1 draws it below sprites at order 0.
    /// </summary>
    public virtual void Exit_Shop()
    {
        Is_Wait = false;
        zombie_sprite.sortingOrder = -1;
        SigleManger<EventManager>.instatnce.InvokEvent("Compilite_zombie_order");
        change_anima("walk");
        UI_cavans.SetActive(false);
        foreach (var i in order_menu)
        {
            i.clear_list();
        }
        zombie_sprite.flipX = true;
        var target = transform.position + Vector3.up * 0.8f;
        transform.DOMove(target, 0.5f);
        transform.DOScale(0.8f, 0.5f).onComplete = () =>
          {
              SigleManger_Mono<Zombie_Manager>.Instance.return_Zombie(this, true);
          };
    }
    #endregion
    #region 争吵逻辑
    /// <summary>
    /// The base only sets push_Argue, so Update does not call this again; subclasses add their
    /// behaviour.
    /// </summary>
    public virtual void Argue_Action()
    {
        push_Argue = true;
    }
    #endregion
    #region 传入并计算食物价格
    /// <summary>
    /// Shawema costs 2 per entry in max_fill_item, plus 3 when is_hit. A plain entry, or a request
    /// that did not match, loses 2 per item in unfill_item; a matched request earns 20% more,
    /// truncated to int. Example with 5 fillings and no hit: plain with one item removed gives 8,
    /// and a matched request gives 12. 大蒜 adds 6; 阳光菇 and drinks add 4.
    /// </summary>
    public void Calculate_Cost(food_type food_name, List<creat_Item> unfill_item = null, bool need_unfillm = false, bool is_confirm = false, bool is_hit = false)
    {
        int price = 0;
        string price_text = "费用=";
        switch (food_name)
        {
            case food_type.沙威玛:
                {
                    price = SigleManger_Mono<Shawema_Manager>.Instance.max_fill_item.Count * 2 + ((is_hit) ? 3 : 0);
                    int _unfill_count = unfill_item == null ? 0 : unfill_item.Count;
                    if (!need_unfillm)
                    {
                        price -= _unfill_count * 2;
                    }
                    else
                    {
                        if (is_confirm)
                        {
                            price = (int)(price * 1.2f);
                        }
                        else
                        {
                            price -= _unfill_count * 2;
                        }
                    }
                    price_text += $"沙威玛：{price}" + "+";
                    if (price < 0)
                    {
                        Debug.Log("erro");
                        Debug.Log("最大配料" + SigleManger_Mono<Shawema_Manager>.Instance.max_fill_item.Count + ",缺少配料" + unfill_item.Count);
                    }

                }
                break;
            case food_type.大蒜:
                price += 6;
                price_text += $"大蒜：{price}" + "+";
                break;
            case food_type.阳光菇:
                price += 4;
                price_text += $"阳光菇：{price}" + "+";
                break;
            case food_type.饮料:
                price += 4;
                price_text += $"饮料：{price}" + "+";
                break;
        }
        // Each call repeats the prefix, so two calls build, e.g., "费用=大蒜：6+费用=饮料：4+".
        Sum_cost += price;
        order_text += price_text;
    }
    #endregion
    #region 信息刷新
    /// <summary>
    /// Serves only the first unserved drink whose water type matches; it returns false if none
    /// matches, leaving the cost and list unchanged.
    /// </summary>
    public bool Get_Water(water_type water)
    {
        foreach (var i in order_menu)
        {
            if (i.food_name == food_type.饮料)
            {
                if (i.water_typ == water)
                {
                    audio_play.playe_audio("water");
                    Calculate_Cost(food_type.饮料);
                    i.food_icon.color = complite_color;
                    i.food_name = food_type.NUll;
                    complite_order_state();

                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// For a shawema it prefers a matching entry: with isunfill_shawma, the first request whose
    /// unfill equals unfill_item[0], so unfill_item must then hold at least one item; without it,
    /// the first plain entry. If none fits, the first shawema is served and priced with that
    /// entry's own request flag. Other foods serve the first entry of that type.
    /// </summary>
    public virtual bool Get_Item(food_type food, List<creat_Item> unfill_item = null, bool isunfill_shawma = false, bool ishite = false)
    {
        if (food == food_type.沙威玛)
        {
            if (order_menu.Find(i => i.food_name == food_type.沙威玛) != null)
            {
                food_Item target = null;
                bool _is_fit = false;
                if (isunfill_shawma)
                {
                    var wraps = order_menu.FindAll(i => i.food_name == food_type.沙威玛);
                    foreach (var it in wraps)
                    {
                        if (it.is_unfill_shawema)
                        {
                            Debug.Log("需求的忌口:" + it.unfill + ",获得的忌口" + unfill_item[0]);
                            if (unfill_item[0] == it.unfill)
                            {
                                Debug.Log("找到符合忌口的沙威玛");
                                target = it;
                                _is_fit = true;
                            }
                            if (target != null) 
                            {
                                target = it; 
                                break;
                            }
                        }
                    }
                }
                else
                {
                    var wraps = order_menu.FindAll(i => i.food_name == food_type.沙威玛);
                    foreach (var it in wraps)
                    {
                        if (!it.is_unfill_shawema)
                        {
                            target = it;
                            break;
                        }
                    }
                }
                if (target == null)
                {
                    Debug.Log("没有找到符合忌口的沙威玛");
                    target = order_menu.Find(i => i.food_name == food_type.沙威玛);
                }
                Calculate_Cost(food_type.沙威玛, unfill_item, target.is_unfill_shawema, _is_fit, ishite);
                target.food_icon.color = complite_color;
                target.food_name = food_type.NUll;
                audio_play.playe_random_audio("eat");
                complite_order_state();

                return true;
            }
            else
                return false;

        }
        else
        {
            foreach (var i in order_menu)
            {
                if (i.food_name == food)
                {
                    audio_play.playe_audio("water");
                    Calculate_Cost(food);
                    i.food_icon.color = complite_color;
                    i.food_name = food_type.NUll;
                    complite_order_state();

                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// Returns while any entry is unserved; otherwise it counts the customer with Game_Manager and
    /// pays, handing Exit_Shop to Spawn_Manager as the action to run.
    /// </summary>
    public virtual void complite_order_state()
    {

        foreach (var i in order_menu)
        {
            if (i.food_name != food_type.NUll)
                return;
        }
        SigleManger_Mono<Game_Manager>.Instance.add_consumer();
        Pay_Cost(Exit_Shop, false);
    }
    /// <summary>
    /// Marks every entry served at once, so the check that follows pays and exits.
    /// </summary>
    public void Compliete_need_list_test()
    {
        foreach (var i in order_menu)
        {
            i.food_name = food_type.NUll;
        }
        complite_order_state();
    }
    #endregion
    #region 付钱
    public virtual void Pay_Cost(UnityEngine.Events.UnityAction exit_action, bool is_thief = false)
    {
        // Coins appear 1.3 units above the zombie, or 0.5 above when is_thief is set.
        SigleManger_Mono<Spawn_Manager>.Instance.calcution_Coin_Count(Sum_cost, transform.position + Vector3.up * 1.3f + ((is_thief) ? Vector3.down * 0.8f : Vector3.zero), exit_action, false);
    }
    #endregion

    #region 声音
    public virtual void player_argu_audio()
    {
        is_Argue_auido = true;
        audio_play.playe_random_audio("zombie");
    }
    #endregion
    /// <summary>
    /// Each frame while waiting and not yet angry, the argue sound plays once from 75, Argue_Action
    /// runs once from event_argue_value, and at Max_argue_Value the zombie leaves. The value grows
    /// by Max_argue_Value / max_arue_time per second, times Argue_pers; e.g. a max of 100 over 50
    /// seconds with Argue_pers 1 adds 2 per second.
    /// </summary>
    private void Update()
    {
        if (!is_Argue && Is_Wait)
        {
            if (!is_Argue_auido && Cur_argue_Value >= 75f)
            {
                player_argu_audio();
            }
            if (!push_Argue && Cur_argue_Value >= event_argue_value)
            {
                Argue_Action();

            }
            if (Cur_argue_Value >= Max_argue_Value)
            {
                // Setting is_Argue before Exit_Shop stops this block, and Exit_Shop also clears
                // Is_Wait.
                is_Argue = true;
                audio_play.playe_random_audio("argue");
                Exit_Shop();
            }
            Cur_argue_Value += Time.deltaTime * (Max_argue_Value / max_arue_time) * Argue_pers;
            argue_slider.fillAmount = Cur_argue_Value / Max_argue_Value;
        }
    }
}
/// <summary>
/// One line of an order: its type, icon, requested removed filling and drink type. food_name NUll
/// marks a served or empty entry.
/// </summary>
[Serializable]
public class food_Item
{
    public food_type food_name;
    public Image food_icon;
    public creat_Item unfill;//忌口
    public bool is_unfill_shawema;//是否有忌口
    public water_type water_typ;

    public food_Item()
    {
        food_name = food_type.NUll;
        unfill = creat_Item.Null;
        water_typ = water_type.caco;
    }
    /// <summary>
    /// is_unfill_shawema is derived: it is true whenever a filling other than Null is given.
    /// </summary>
    public food_Item(food_type name, Image add_iamge, creat_Item _unfills = creat_Item.Null, water_type water = water_type.caco)
    {
        food_name = name;
        food_icon = add_iamge;
        is_unfill_shawema = false;
        water_typ = water;
        unfill = _unfills;
        is_unfill_shawema = _unfills != creat_Item.Null;
    }
    /// <summary>
    /// This overload leaves unfill and is_unfill_shawema at their defaults.
    /// </summary>
    public food_Item(food_type name, Image add_iamge, water_type water)
    {
        food_name = name;
        food_icon = add_iamge;
        water_typ = water;
    }
    public void Set_Data(food_type name, Image add_iamge, creat_Item _unfills = creat_Item.Null, water_type water = water_type.caco)
    {
        food_name = name;
        food_icon = add_iamge;
        is_unfill_shawema = false;
        water_typ = water;
        unfill = _unfills;
        is_unfill_shawema = _unfills != creat_Item.Null;
    }
    /// <summary>
    /// This overload keeps the previous unfill and is_unfill_shawema values.
    /// </summary>
    public void Set_Data(food_type name, Image add_iamge, water_type water)
    {
        food_name = name;
        food_icon = add_iamge;
        water_typ = water;
    }
    /// <summary>
    /// Hands the icon back to Spawn_Manager before dropping the reference and resetting the entry
    /// to empty.
    /// </summary>
    public void clear_list()
    {
        SigleManger_Mono<Spawn_Manager>.Instance.return_Image(food_icon);
        food_name = food_type.NUll;
        food_icon = null;
        unfill = creat_Item.Null;
        is_unfill_shawema = false;
    }
}
