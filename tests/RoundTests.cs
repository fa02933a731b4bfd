/*
 * Runs the game_play round through the host. It checks the countdown and pausing, the end panel
 * with the day and coins saved, and which scene each end or pause button loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : Play
{
    [Fact]
    public void Round_counts_down_pauses_and_ends_with_day_and_coins_saved()
    {
        Start("game_play");
        Assert.Equal("1", TextOf("DayText"));
        // From 03:00, 2.1 seconds shows 02:58; three paused seconds leave it there, and two more
        // seconds give 02:56.
        Wait(2.1f);
        Assert.Equal("02:58", TextOf("TimeText"));
        Click("Pause");
        Wait(3);
        Assert.Equal("02:58", TextOf("TimeText"));
        Click("Resume");
        Wait(2);
        Assert.Equal("02:56", TextOf("TimeText"));

        Find<Game_Manager>().update_coin(7);
        // 180 more seconds run the timer to zero, so the round ends with the 7 coins shown as
        // earned and as the total.
        Wait(180);
        Assert.Equal("00:00", TextOf("TimeText"));
        Assert.NotNull(Named("EndPanel"));
        Assert.Equal("7", TextOf("EndCoins"));
        Assert.Equal("7", TextOf("EndTotal"));
        Assert.Equal(2, Save.get_day());
        Assert.Equal(7, Save.GetData_currentCoins());

        Click("NextDay");
        Assert.Equal("2", TextOf("DayText"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void End_and_pause_buttons_load_their_scenes()
    {
        Start("game_play");
        Find<Game_Manager>().game_over();
        Click("Shop");
        Assert.Equal("Store", Engine.ActiveScene);

        Start("game_play");
        Find<Game_Manager>().game_over();
        Click("Menu");
        Assert.Equal("menu_scene", Engine.ActiveScene);

        Start("game_play");
        Click("Pause");
        // Replay reloads game_play exactly once, which shows as the load counter rising by one.
        int loads = Engine.SceneLoads;
        Click("Replay");
        Assert.Equal(loads + 1, Engine.SceneLoads);
        Assert.Equal("game_play", Engine.ActiveScene);
        Assert.Equal(1f, Time.timeScale);
    }
}
