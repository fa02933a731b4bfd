/*
 * Drives menu_scene and the Store scene through the host. The tests check the numbers the menu
 * shows from the save, NewGame turning into Continue and back again after Clear, the saved sound
 * sliders, the scene buttons and quitting, and the 300-coin reward that pays only once.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void Menu_shows_the_save_and_switches_new_game_to_continue()
    {
        Start();
        Assert.Equal("1", TextOf("DayText"));
        Assert.Equal("03:00", TextOf("TimeText"));
        Assert.Equal("0", TextOf("CoinText"));
        Assert.NotNull(Named("NewGame"));
        // A new save shows NewGame and hides Continue; once NewGame clears the new-game flag, a
        // restarted menu shows the reverse.
        Assert.Null(Named("Continue"));

        Click("NewGame");
        Assert.Equal("game_play", Engine.ActiveScene);
        Assert.False(Save.get_newgame());

        Click("Menu");
        Assert.Null(Named("Menu"));
        Start();
        Assert.Null(Named("NewGame"));
        Click("Continue");
        Assert.Equal("game_play", Engine.ActiveScene);

        Start();
        Click("Clear");
        Assert.NotNull(Named("NewGame"));
        Assert.True(Save.get_newgame());
    }

    [Fact]
    public void Menu_saves_the_sliders_opens_king_and_store_and_quits()
    {
        Start();
        Run("slide BgmSlider 0.3");
        Run("slide SfxSlider 0.6");
        Assert.Equal(0.3f, new System_ArchiveData_StoreData().Get_bgm_volum());
        Assert.Equal(0.6f, new System_ArchiveData_StoreData().Get_Vxf_volum());
        Start();
        // A restarted menu shows the slider at 1 until Settings is opened, which loads the saved
        // 0.3 into it.
        Assert.Equal(1f, Named("BgmSlider").GetComponent<UnityEngine.UI.Slider>().value);
        Click("Settings");
        Assert.Equal(0.3f, Named("BgmSlider").GetComponent<UnityEngine.UI.Slider>().value);

        Click("Store");
        Assert.Equal("Store", Engine.ActiveScene);
        Start();
        // King loads game_play with the save's is_zombieking flag set.
        Click("King");
        Assert.Equal("game_play", Engine.ActiveScene);
        Assert.True(Save.is_zombieking);

        Start();
        Click("Exit");
        Assert.True(Game.Quit);
        Assert.True(Printed("quit"));
    }

    [Fact]
    public void Reward_pays_300_once_then_says_already_had()
    {
        Start();
        Click("RewardOpen");
        Click("RewardClaim");
        Wait(1.5f);
        Assert.Equal(300, Save.GetData_currentCoins());
        Assert.Equal("300", TextOf("CoinText"));
        Assert.Null(Named("RewardHad"));

        // A second claim keeps the coins at 300 and shows RewardHad instead of paying.
        Click("RewardClaim");
        Wait(1.5f);
        Assert.NotNull(Named("RewardHad"));
        Assert.Equal(300, Save.GetData_currentCoins());
        Click("RewardClose");
        Assert.Null(Named("RewardPanel"));
    }

    [Fact]
    public void Store_closes_its_panel_and_goes_back_to_the_menu()
    {
        Start("Store");
        Assert.True(Printed("sound 商店Bgm"));
        Click("ClosePanel");
        Assert.Null(Named("StorePanel"));
        Click("Back");
        // Back returns to menu_scene, whose timer shows the default 03:00.
        Assert.Equal("menu_scene", Engine.ActiveScene);
        Assert.Equal("03:00", TextOf("TimeText"));
    }
}
