/*
 * Plays the king round, started from the menu's King button or, once garlic, mushroom grill and
 * drink machine are owned and the clock has run down, from a replay. The tests move the round
 * along with WaitFor and serve helpers or the head's menu through the game's own order methods
 * instead of building food. King and Head look the objects up again on each use, so Head is null
 * until a head exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class KingTests : Play
{
    static zombie_king King => Find<zombie_king>();
    static king_head_anim_trigger Head => Find<king_head_anim_trigger>();

    /// <summary>
    /// Runs each before every wait and stops as soon as the condition holds. With a limit of 10,
    /// that is at most 40 waits of 0.25 s, and the final assert fails the test if the condition
    /// never came true.
    /// </summary>
    void WaitFor(Func<bool> condition, float limit, Action each = null)
    {
        for (float t = 0; t < limit && !condition(); t += 0.25f)
        {
            each?.Invoke();
            Wait(0.25f);
        }
        Assert.True(condition());
    }

    // Serves every helper at the counter through the game's own order check.
    void ServeHelpers()
    {
        // Calls the order check on each customer waiting right now; ones that arrive later are
        // left for the next call.
        foreach (var z in All<Zombie_Base>().Where(z => z.Is_Wait)) z.Compliete_need_list_test();
    }

    [Fact]
    public void King_round_puts_helpers_then_jumpers_then_the_car()
    {
        Start();
        Click("King");
        Assert.True(Find<Zombie_Manager>().is_zombie_king);
        Assert.True(Printed("sound 僵王Bgm"));
        Wait(1.1f);
        // The clock reads 06:59 after 1.1 s, so the round counts down from about seven minutes.
        Assert.Equal("06:59", TextOf("TimeText"));
        WaitFor(() => All<Zombie_Base>().Count(z => z.Is_Wait) == 2, 10);
        Assert.All(All<Zombie_Base>(), z => Assert.Equal(Scenes.CustomerY, z.transform.position.y));
        WaitFor(() => All<Zombie_Jump>().Length == 3, 15);

        Click("GarlicCard");
        var wrap = MakeWrap();
        Wait(1);
        Assert.Equal(6, Find<Dashuan_Contain>().item_count);
        WaitFor(() => !wrap.gameObject.activeSelf, 20);
        Assert.Equal(0, Find<Dashuan_Contain>().item_count);
        Assert.All(Find<Shawema_Manager>().complite_list, w => Assert.Null(w));
    }

    [Fact]
    public void Head_orders_freezes_and_burns_equipment_and_returns_the_body()
    {
        Start();
        Click("King");
        WaitFor(() => Head != null, 120, ServeHelpers);
        Wait(0.6f);
        Assert.Equal(1, Head.stage_lv);
        Assert.NotNull(Named("KingOrder"));
        Assert.Equal(2, Head.order_menu.Count(i => i.food_name == food_type.沙威玛));
        Assert.Equal(8, Head.order_menu.Count);
        var wraps = Head.order_menu.Where(i => i.food_name == food_type.沙威玛).ToList();
        wraps[0].Set_Data(food_type.沙威玛, wraps[0].food_icon, creat_Item.玉米);
        wraps[1].Set_Data(food_type.沙威玛, wraps[1].food_icon, creat_Item.卷心菜);
        // The first wrap item is marked corn and the second cabbage. Serving a cabbage wrap clears
        // only the matching second item to NUll, so wraps are matched by ingredient, not just by
        // kind.
        Assert.True(Head.Get_Item(food_type.沙威玛, new List<creat_Item> { creat_Item.卷心菜 }, true));
        Assert.Equal(food_type.沙威玛, wraps[0].food_name);
        Assert.Equal(food_type.NUll, wraps[1].food_name);

        var equipment = Find<Equipment_Manager>().Has_equipment;
        WaitFor(() => equipment.Any(e => e.is_fire), 20);
        var garlic = Find<Dashuan_Contain>();
        Assert.True(garlic.is_fire);
        // The tap lands 0.6 to the left of the garlic container, and one tap puts the fire out.
        Tap(garlic.transform.position + new Vector3(-0.6f, 0));
        Assert.False(garlic.is_fire);

        WaitFor(() => equipment.Any(e => e.is_Frezon), 20);
        var ice = equipment.Single(e => e.is_Frezon);
        // Taps aim at the collider's centre, the transform position plus the circle offset.
        var spot = ice.transform.position + (Vector3)ice.GetComponent<CircleCollider2D>().offset;
        // Seven taps leave the equipment frozen, and the eighth thaws it.
        for (int i = 0; i < 7; i++) Tap(spot);
        Assert.True(ice.is_Frezon);
        Tap(spot);
        Assert.False(ice.is_Frezon);

        WaitFor(() => King.is_foot_state, 20);
        Assert.Equal(1, Head.stage_lv);
    }

    [Fact]
    public void Head_patience_running_out_during_a_skill_waits_for_its_end()
    {
        Start();
        Click("King");
        WaitFor(() => Head != null, 120, ServeHelpers);
        Wait(0.6f);
        // Patience is left 0.05 s from its end. Half a second later the king is still not on foot,
        // and it returns only after equipment has caught fire.
        King.cur_argue_time = King.argue_time - 0.05f;
        King.last_stage_CD = -100;
        Wait(0.5f);
        Assert.False(King.is_foot_state);
        Wait(1.5f);
        Assert.Contains(Find<Equipment_Manager>().Has_equipment, e => e.is_fire);
        Assert.True(King.is_foot_state);
    }

    // Serves the head's whole menu through its own order check.
    void ServeMenu()
    {
        // Iterates over a copy of the menu so the loop is not disturbed if serving changes the
        // list. Drinks are served by their water type, and other non-empty items by food kind.
        foreach (var item in Head.order_menu.ToList())
            if (item.food_name == food_type.饮料) Head.Get_Water(item.water_typ);
            else if (item.food_name != food_type.NUll) Head.Get_Item(item.food_name);
    }

    [Fact]
    public void Third_menu_served_wins_with_gems_cup_and_win_panel()
    {
        Start();
        Click("King");
        WaitFor(() => Head != null, 120, ServeHelpers);
        Wait(0.6f);
        var wrap = MakeWrap();
        Drag(wrap.transform.position, Head.transform.position);
        // The dragged wrap clears one menu item to NUll before the rest is served.
        Assert.Equal(1, Head.order_menu.Count(i => i.food_name == food_type.NUll));
        ServeMenu();
        WaitFor(() => King.is_foot_state, 5);

        for (int stage = 2; stage <= 3; stage++)
        {
            // Stages 2 and 3 each wait up to 150 s for the new head and its order, then serve a
            // 12-item menu.
            WaitFor(() => Head != null && Head.stage_lv == stage && Named("KingOrder") != null, 150, ServeHelpers);
            Assert.Equal(12, Head.order_menu.Count);
            ServeMenu();
        }
        Assert.True(Head.is_over);
        Wait(4.5f);
        Assert.NotNull(Named("WinCup"));
        // After the win the coins are at least 400, the panel shows them with day 1, and the save
        // moves to day 2 with the clock at 5.
        Assert.True(Find<Game_Manager>().coin_count >= 400);
        WaitFor(() => Named("WinPanel") != null, 45);
        Assert.Equal(Find<Game_Manager>().coin_count.ToString(), TextOf("WinCoins"));
        Assert.Equal("1", TextOf("WinDay"));
        Assert.Equal(2, Save.get_day());
        Assert.Equal(5, Save.get_zombie_clock());
    }

    [Fact]
    public void King_round_is_lost_when_the_clock_runs_out()
    {
        Start();
        Click("King");
        // 430 s is past the roughly seven minutes the round's clock allows, so time has run out.
        Wait(430);
        Assert.NotNull(Named("EndPanel"));
        Assert.True(Printed("sound defend"));
        Assert.Equal(5, Save.get_zombie_clock());
        Click("NextDay");
        // Moving to the next day lowers the clock from 5 to 4.
        Assert.Equal(4, Save.get_zombie_clock());
    }

    [Fact]
    public void Owning_garlic_mushrooms_and_drinks_brings_the_king_when_the_clock_reaches_0()
    {
        Own((Equipment_Name.大蒜, 1), (Equipment_Name.阳光菇烤架, 1), (Equipment_Name.饮料机, 1));
        // The first Start plays a normal day; it is the replay that brings the king, its music and
        // the King object.
        Save.add_zombieking_clock(-3);
        Start("game_play");
        Assert.False(Find<Zombie_Manager>().is_zombie_king);
        Click("Pause");
        Click("Replay");
        Assert.True(Find<Zombie_Manager>().is_zombie_king);
        Assert.NotNull(Named("King"));
        Assert.True(Printed("sound 僵王Bgm"));
    }
}
