/*
 * Covers the side stations through the host. Sauce is poured onto a wrap; the grill cooks and then
 * burns a wrap, and cooked wraps move to a table spot; the garlic, mushroom and drink stations
 * serve customers; and Dave eats a wrap dropped on him. Most tests first raise a store item with
 * Own, then start game_play and work by taps, drags and waits. Customers are reached by waiting
 * for one to arrive, and Order rewrites their wants so that Sum_cost can be checked against exact
 * amounts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SideTests : Play
{
    [Fact]
    public void Sauce_pours_once_onto_the_wrap_and_flies_home_otherwise()
    {
        Own((Equipment_Name.辣椒, 1));
        Start("game_play");
        var sauce = Named("Sauce");
        var home = sauce.transform.position;
        Tap("WrapMaker");
        Wait(0.5f);
        var wrap = Find<Shawema_Manager>().On_Creat_Shawema;
        // Dropping the bottle 0.3 above the wrap's center adds 番茄酱 at once, and 1.2 seconds later
        // the bottle is back home with its sound printed.
        Drag(home, wrap.transform.position + Vector3.up * 0.3f);
        Assert.Contains(creat_Item.番茄酱, wrap.Complite_Items.Keys);
        Wait(1.2f);
        Assert.Equal(home, sauce.transform.position);
        Assert.True(Printed("sound 辣椒"));

        Drag(home, wrap.transform.position + Vector3.up * 0.3f);
        Wait(1.2f);
        Assert.Equal(home, sauce.transform.position);
        // A second pour onto the same wrap still flies home, but oncreat_fills keeps a single 番茄酱
        // entry.
        Assert.Single(Find<Shawema_Manager>().oncreat_fills, creat_Item.番茄酱);

        // A drop far from the wrap, at x = -6, pours nothing, and the bottle returns home.
        Drag(home, new Vector3(-6, 0));
        Wait(1.2f);
        Assert.Equal(home, sauce.transform.position);
    }
}

public class GrillTests : Play
{
    /// <summary>
    /// Finds the grill by type on each use, so it needs a started scene.
    /// </summary>
    static Equipment_cook_slot Grill => Find<Equipment_cook_slot>();

    [Fact]
    public void Grill_cooks_then_burns_and_a_burnt_wrap_is_thrown_away()
    {
        Own((Equipment_Name.烤盘, 1));
        Start("game_play");
        var wrap = MakeWrap();
        // A newly made wrap goes straight onto the first grill spot and is already heating.
        Assert.Same(wrap, Grill.cook_shawemas[0]);
        Assert.Equal(Grill.shawema_shader[0].transform.position, wrap.transform.position);
        Assert.True(wrap.is_hit);
        // After 4 seconds the wrap is cooked, its food_info is marked and the burst sound is
        // printed; 4 more seconds burn it.
        Wait(4);
        Assert.True(wrap.hit_state);
        Assert.True(wrap.food_info.is_hit);
        Assert.True(Printed("sound burst"));
        Wait(4);
        Assert.True(wrap.is_burnt);

        // Tapping a burnt wrap clears its grill spot and hides it, printing the drop sound.
        Tap(wrap.transform.position);
        Wait(1.2f);
        Assert.Null(Grill.cook_shawemas[0]);
        Assert.False(wrap.gameObject.activeSelf);
        Assert.True(Printed("sound drop"));
    }

    [Fact]
    public void A_cooked_wrap_goes_to_a_table_spot_or_back_to_its_grill_place()
    {
        Own((Equipment_Name.烤盘, 1));
        Start("game_play");
        var wrap = MakeWrap();
        Wait(4.2f);
        var place = wrap.transform.position;
        // A drag of about half a unit ends too close to the grill, so the wrap snaps back to its
        // spot and the grill still holds it.
        Drag(place, place + new Vector3(0.3f, 0.4f), place + new Vector3(0.3f, 0.5f));
        Wait(0.5f);
        Assert.Equal(place, wrap.transform.position);
        Assert.Same(wrap, Grill.cook_shawemas[0]);

        // A drop near x = -1 moves the wrap to the first table spot: it leaves the grill and stops
        // heating but keeps hit_state.
        Drag(place, new Vector3(-1, 0), new Vector3(-1, 0.1f));
        Wait(0.5f);
        Assert.Null(Grill.cook_shawemas[0]);
        Assert.Same(wrap, Find<Shawema_Manager>().complite_list[0]);
        Assert.Equal(Find<Shawema_Manager>().shawema_shaders[0].transform.position, wrap.transform.position);
        Assert.False(wrap.is_hit);
        Assert.True(wrap.hit_state);
    }

    [Fact]
    public void A_cooked_wrap_pays_the_hit_bonus_and_a_reused_raw_one_does_not()
    {
        Own((Equipment_Name.烤盘, 1));
        Start("game_play");
        // After 13.5 seconds exactly one customer is present, which Single needs or it throws.
        Wait(13.5f);
        var customer = All<Zombie_Base>().Single();
        Order(customer, food_type.沙威玛, food_type.沙威玛, food_type.沙威玛);
        var cooked = MakeWrap();
        Wait(4.2f);
        Drag(cooked.transform.position, customer.transform.position);
        // One cooked 沙威玛 pays 3 with its hit bonus.
        Assert.Equal(3, customer.Sum_cost);

        var raw = MakeWrap();
        Drag(raw.transform.position, customer.transform.position);
        var again = MakeWrap();
        // The third wrap is the same pooled object as the cooked one served earlier. Neither it
        // nor the raw wrap before it raises Sum_cost above 3.
        Assert.Same(cooked, again);
        Drag(again.transform.position, customer.transform.position);
        Assert.Equal(3, customer.Sum_cost);
    }
}

public class DishTests : Play
{
    Zombie_Base Customer()
    {
        // Fourteen seconds lets a customer arrive, and the first one waiting is used.
        Wait(14);
        return All<Zombie_Base>().First(z => z.Is_Wait);
    }

    [Fact]
    public void Garlic_is_served_to_a_customer_who_ordered_it_or_flies_home()
    {
        Own((Equipment_Name.大蒜, 1));
        Start("game_play");
        var customer = Customer();
        Order(customer, food_type.大蒜, food_type.沙威玛);
        Click("GarlicCard");
        Wait(1.2f);
        var tray = Find<Dashuan_Contain>();
        // The card fills the tray with 6 cloves within 1.2 seconds.
        Assert.Equal(6, tray.item_count);
        var garlic = tray.dasuans[0];
        var home = garlic.transform.position;

        // A drop far from any customer sends the clove back to where it started.
        Drag(home, new Vector3(-6, 0));
        Wait(0.5f);
        Assert.Equal(home, garlic.transform.position);

        // Serving a customer who ordered 大蒜 takes the tray down to 5 and empties its first spot;
        // Sum_cost becomes 6.
        Drag(home, customer.transform.position);
        Assert.Equal(5, tray.item_count);
        Assert.Null(tray.dasuans[0]);
        Assert.Equal(6, customer.Sum_cost);

        var other = tray.dasuans[1];
        // With the garlic order already served, a second clove is refused. It returns to Orignal
        // and stays in its tray spot.
        Drag(other.transform.position, customer.transform.position);
        Wait(0.5f);
        Assert.Equal(other.Orignal, other.transform.position);
        Assert.Same(other, tray.dasuans[1]);
    }

    [Fact]
    public void A_mushroom_moves_only_once_cooked()
    {
        Own((Equipment_Name.阳光菇烤架, 2));
        Start("game_play");
        var customer = Customer();
        Order(customer, food_type.阳光菇, food_type.沙威玛);
        Click("MushroomCard");
        Wait(1);
        var grill = Find<Equipt_Sume_Cook>();
        Assert.Equal(3, grill.item_count);
        var mushroom = grill.sumer_list[0];
        var home = mushroom.transform.position;
        // An uncooked mushroom cannot be served: it stays home and the grill keeps 3.
        Drag(home, customer.transform.position);
        Assert.Equal(home, mushroom.transform.position);
        Assert.Equal(3, grill.item_count);

        // After 3 seconds it is cooked, and serving it leaves 2 on the grill and pays 4.
        Wait(3);
        Assert.True(mushroom.Sumer_obj.is_Cook);
        Drag(home, customer.transform.position);
        Assert.Equal(2, grill.item_count);
        Assert.Equal(4, customer.Sum_cost);
    }

    [Fact]
    public void A_cup_is_held_to_fill_at_level_1_and_served()
    {
        Own((Equipment_Name.饮料机, 1));
        Start("game_play");
        var customer = Customer();
        Order(customer, food_type.饮料, food_type.沙威玛);
        var drinks = Find<Equip_Water_match>();
        // Tapping CupStack places a cup that cannot be dragged until it is filled.
        Tap("CupStack");
        Wait(0.6f);
        var cup = drinks.coca_Cup;
        Assert.True(drinks.had_caco_Cup);
        Assert.False(cup.inpute.Can_Drag);

        // Holding Drinks for 1.6 seconds at level 1 fills the cup and makes it draggable; the fill
        // mask's local y ends at 0 to three decimal places.
        Run("press Drinks");
        Wait(1.6f);
        Run("release");
        Assert.True(cup.inpute.Can_Drag);
        Assert.Equal(0, cup.water_obj.fill_mask.transform.localPosition.y, 3);
        Drag(cup.transform.position, customer.transform.position);
        Assert.Null(drinks.coca_Cup);
        Assert.Equal(4, customer.Sum_cost);
    }

    [Fact]
    public void At_level_2_a_cola_and_a_coffee_fill_by_themselves()
    {
        Own((Equipment_Name.饮料机, 2));
        Start("game_play");
        Wait(2.5f);
        var drinks = Find<Equip_Water_match>();
        // At level 2, 2.5 seconds after the start, both cups are in place, filled with 可乐 and
        // coffe, and draggable without any input.
        Assert.Equal(water_type.可乐, drinks.coca_Cup.water);
        Assert.Equal(water_type.coffe, drinks.coffe_Cup.water);
        Assert.True(drinks.coca_Cup.inpute.Can_Drag);
        Assert.True(drinks.coffe_Cup.inpute.Can_Drag);

        // Burning takes both cups back.
        drinks.Fire_Item();
        // The wait reads Burst_time from the station itself plus 1.2 seconds, so it follows the
        // station's setting.
        Wait(drinks.Burst_time + 1.2f);
        Assert.False(drinks.had_caco_Cup);
        Assert.False(drinks.had_coffe_Cup);
    }

    [Fact]
    public void Dave_eats_a_wrap_dropped_on_him()
    {
        Start("game_play");
        var wrap = MakeWrap();
        var dave = Named("Dave").transform.position;
        // Ending the drag just above Dave eats the wrap: it is hidden, the first table spot is
        // cleared and the eat sound is printed.
        Drag(wrap.transform.position, dave, dave + Vector3.up * 0.1f);
        Assert.False(wrap.gameObject.activeSelf);
        Assert.Null(Find<Shawema_Manager>().complite_list[0]);
        Assert.True(Printed("sound eat"));
    }
}
