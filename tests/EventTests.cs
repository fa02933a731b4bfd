/*
 * Checks the event customers, each called up on demand through Zombie_Manager: the coin thief, the
 * slot-raiding jumper, the tank and the baller whose anger sends a flying thief or a ball, the
 * snow customer that pays only when tapped, and the reader that shrinks away. It also checks the
 * day-based spawn rate and the gem's worth. Calling Save.set_day before Start picks the day a test
 * plays, and Sweep gathers dropped coins into the coin text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EventTests : Play
{
    static Zombie_Manager Zombies => Find<Zombie_Manager>();

    // A customer of that kind placed at counter point 0, ordering one wrap.
    Zombie_Base Arrive(zombie_type kind)
    {
        // Replaces the spawn table with that single kind before spawning at point 0, so the new
        // customer can be picked out by type.
        Zombies.zombie_list = new List<zombie_data> { new zombie_data { zomb_type = kind, spawn_rate = 1 } };
        Zombies.spawn_zombie_point(0);
        Wait(0.5f);
        var customer = All<Zombie_Base>().Single(z => z.type == kind);
        Order(customer, food_type.沙威玛);
        return customer;
    }

    void Sweep()
    {
        Run("press -9.5 1.3");
        // From x = -9 to 4 in steps of 0.25 is 53 moves, reaching further right than the customer
        // tests' sweep.
        for (float x = -9; x <= 4; x += 0.25f) Run("move " + x + " 1.3");
        Run("release");
        Wait(1.5f);
    }

    [Fact]
    public void From_day_2_a_thief_takes_coins_and_pays_them_back_when_tapped_to_death()
    {
        Save.set_day(2);
        Start("game_play");
        Assert.True(Zombies.is_event_zombie);
        Find<Spawn_Manager>().Spawn_Coin(new Vector3(-2, 4.3f), false);
        Find<Spawn_Manager>().Spawn_Coin(new Vector3(0, 4.3f), false);
        Wait(1);
        Zombies.spawn_Thief_Zombie();
        var thief = All<Zombie_Thief>().Single();
        Wait(4);
        Assert.Empty(All<Coin>());
        // The thief took two coins of 2 each, so it holds 4, and the same 4 reach the coin text
        // once it is killed and the sweep runs.
        Assert.Equal(4, thief.Collect_Count);
        // Three taps are enough to kill the thief.
        for (int i = 0; i < 3; i++) Tap(thief.transform.position);
        Assert.True(thief.is_dead);
        Wait(1.5f);
        Assert.False(thief.gameObject.activeSelf);
        Sweep();
        Assert.Equal("4$", TextOf("CoinText"));
    }

    [Fact]
    public void Day_1_has_no_event_customers_and_a_thief_that_walks_off_keeps_the_coins()
    {
        Start("game_play");
        Assert.False(Zombies.is_event_zombie);
        Find<Spawn_Manager>().Spawn_Coin(new Vector3(-2, 4.3f), true);
        Wait(1);
        Zombies.spawn_Thief_Zombie();
        var thief = All<Zombie_Thief>().Single();
        // The thief is left alone for 11 s; afterwards it is inactive, the thief flag is off and
        // the coin it took is not returned.
        Wait(11);
        Assert.False(thief.gameObject.activeSelf);
        Assert.False(Zombies.is_thiefing);
        Assert.Empty(All<Coin>());
    }

    [Fact]
    public void A_jumper_steals_a_slots_produce_unless_tapped_in_time()
    {
        Start("game_play");
        Click("Corn");
        Wait(7);
        // The first jumper is left alone and empties the corn slot. The second is tapped three
        // times 1.5 s after arriving, and the slot keeps its 9 items.
        var corn = Named("CornSlot").GetComponent<Equipt_Item_Slot>();
        Zombies.Spaw_jump_zombie();
        var jumper = All<Zombie_Jump>().Single();
        Assert.Equal(Equipment_Name.玉米槽, jumper.solt_name);
        Wait(6.5f);
        Assert.Equal(0, corn.Itme_Count);
        Assert.False(jumper.gameObject.activeSelf);

        Click("Corn");
        Wait(7);
        Zombies.Spaw_jump_zombie();
        jumper = All<Zombie_Jump>().Single();
        Wait(1.5f);
        for (int i = 0; i < 3; i++) Tap(jumper.take_parent.position);
        Assert.True(jumper.isdead);
        Wait(6);
        Assert.Equal(9, corn.Itme_Count);
        Assert.False(jumper.gameObject.activeSelf);
    }

    [Fact]
    public void An_angry_tank_sends_a_flying_thief()
    {
        Save.set_day(4);
        Start("game_play");
        var tank = Arrive(zombie_type.坦克);
        // Anger is raised directly instead of being waited out. The flying thief then shows within
        // a second to the tank's right, and a Zombie_Thief exists 2.5 s later.
        tank.Cur_argue_Value = 59.9f;
        Wait(1);
        Assert.True(Named("FlyingThief(Clone)").transform.position.x > tank.transform.position.x);
        Wait(2.5f);
        Assert.Single(All<Zombie_Thief>());
    }

    [Fact]
    public void A_ballers_ball_splats_the_screen_unless_tapped()
    {
        Save.set_day(5);
        Start("game_play");
        var baller = Arrive(zombie_type.篮球);
        baller.Cur_argue_Value = 59.9f;
        Wait(0.7f);
        var ball = All<Basketball>().Single();
        // The tapped ball is gone within 2 s and leaves no splat. The ball spawned straight from
        // the manager at (2, 4) is not tapped, and it splats within 2.2 s.
        Tap(ball.transform.position);
        Assert.True(ball.is_hit);
        Wait(2);
        Assert.False(ball.gameObject.activeSelf);
        Assert.Null(Named("ScreenSplat(Clone)"));

        Find<Zombie_Manager>().Spaw_Baseketball(new Vector3(2, 4));
        Wait(2.2f);
        Assert.NotNull(Named("ScreenSplat(Clone)"));
    }

    [Fact]
    public void A_served_snow_customer_tapped_after_leaving_pays()
    {
        Save.set_day(3);
        Start("game_play");
        Click("Corn");
        Wait(7);
        var snow = Arrive(zombie_type.雪人);
        // Serving leaves no coin at first; a coin appears only after the customer is tapped once
        // it has moved off.
        Drag(MakeWrap("CornSlot").transform.position, snow.transform.position);
        Wait(0.5f);
        Assert.Empty(All<Coin>());
        Wait(0.8f);
        Tap(snow.transform.position);
        Wait(1);
        Assert.Single(All<Coin>());
        Sweep();
        Assert.Equal("2$", TextOf("CoinText"));

        // Reused for the next arrival and left unserved, it can't be taken.
        for (int i = 0; i < 60 && !snow.Is_Wait; i++) Wait(0.5f);
        Assert.True(snow.Is_Wait);
        snow.Cur_argue_Value = 99.9f;
        Wait(1.5f);
        Tap(snow.transform.position);
        // One hit sound over the whole test means the tap on the unserved customer adds none to
        // the one from the paying tap.
        Assert.Equal(1, Times("sound hit"));
    }

    [Fact]
    public void Past_up_rate_day_every_kind_spawns_more_often()
    {
        Save.set_day(11);
        Start("game_play");
        // For day 11 the expected rate is 10 + 10/11 × 10 ≈ 19.091, compared to three decimals.
        Assert.All(Zombies.zombie_list, z => Assert.Equal(10 + 10f / 11 * 10, z.spawn_rate, 3));
    }

    [Fact]
    public void A_gem_is_worth_100()
    {
        Start("game_play");
        Find<Spawn_Manager>().spawn_diadamnd(new Vector3(0, 3));
        Wait(3.5f);
        // The gem alone sets the coin text to 100$ within 3.5 s, with no sweep needed.
        Assert.Equal("100$", TextOf("CoinText"));
    }

    [Fact]
    public void A_served_reader_shrinks_away_where_it_stands()
    {
        Save.set_day(2);
        Start("game_play");
        var reader = Arrive(zombie_type.读报);
        var at = reader.transform.position;
        Drag(MakeWrap().transform.position, reader.transform.position);
        Wait(0.4f);
        // The position stays the same while the scale drops below 1, so the reader shrinks in
        // place; 4 s later it is inactive.
        Assert.Equal(at, reader.transform.position);
        Assert.True(reader.transform.localScale.x < 1);
        Wait(4);
        Assert.False(reader.gameObject.activeSelf);
    }
}
