/*
 * Plays the counter scene through the Play base's input helpers and follows the customer loop. A
 * served order of wraps leaves one collectable coin per wrap, and a pointer sweep gathers the
 * coins into the coin text and the consumer count. A coin the pointer keeps following pays only
 * once, and a customer left waiting turns argumentative and leaves no coins.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CustomerTests : Play
{
    /// <summary>
    /// Makes one corn wrap by tapping the maker, then the corn slot, then the new wrap, with waits
    /// between so each step finishes. It returns the first filled entry of the completed list.
    /// </summary>
    com_shawema CornWrap()
    {
        Tap("WrapMaker");
        Wait(0.5f);
        var wrap = Find<Shawema_Manager>().On_Creat_Shawema;
        Tap("CornSlot");
        Wait(0.6f);
        Tap(wrap.transform.position);
        Wait(0.5f);
        return Find<Shawema_Manager>().complite_list.First(w => w != null);
    }

    [Fact]
    public void A_served_customer_pays_in_coins_that_a_sweep_collects()
    {
        Start("game_play");
        Click("Corn");
        Wait(11);
        var customer = All<Zombie_Base>().Single();
        Assert.True(customer.Is_Wait);
        int wraps = customer.order_menu.Count;
        Assert.All(customer.order_menu, i => Assert.Equal(food_type.沙威玛, i.food_name));

        for (int i = 0; i < wraps; i++)
        {
            Assert.True(customer.Is_Wait);
            Drag(CornWrap().transform.position, customer.transform.position);
        }
        Wait(1);
        Assert.False(customer.Is_Wait);
        Assert.Equal(wraps, All<Coin>().Count(c => c.can_Get));

        Run("press -9.5 1.3");
        // From x = -9 to 2 in steps of 0.25 is 45 moves, dragging the pointer along the row at y =
        // 1.3.
        for (float x = -9; x <= 2; x += 0.25f) Run("move " + x + " 1.3");
        Run("release");
        Wait(1.5f);
        Assert.Empty(All<Coin>());
        // Each coin adds 2, so three wraps, for instance, give "6$".
        Assert.Equal(2 * wraps + "$", TextOf("CoinText"));
        Assert.Equal(1, Find<Game_Manager>().Consumer_count);
    }

    [Fact]
    public void A_swept_coin_is_collected_once_though_the_pointer_follows_it()
    {
        Start("game_play");
        Find<Spawn_Manager>().Spawn_Coin(new Vector3(0, 4.3f), false);
        Wait(1);
        var coin = All<Coin>().Single();
        Run("press " + P(coin.transform.position));
        // Moving to the coin's current position each time keeps the pointer on the coin after it
        // is taken; the sound count then shows it paid once.
        for (int i = 0; i < 5; i++) Run("move " + P(coin.transform.position));
        Run("release");
        Wait(1.5f);
        Assert.Equal(1, Times("sound coin"));
        Assert.Equal("2$", TextOf("CoinText"));
    }

    [Fact]
    public void A_customer_left_waiting_grows_angry_and_leaves_unpaid()
    {
        Start("game_play");
        Wait(11);
        var customer = All<Zombie_Base>().Single();
        Assert.True(customer.Is_Wait);
        Wait(31);
        Assert.True(customer.is_Argue);
        Assert.False(customer.Is_Wait);
        Assert.Empty(All<Coin>());
        Assert.Equal(0, Find<Game_Manager>().Consumer_count);
    }
}
