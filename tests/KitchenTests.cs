/*
 * Drives the game_play scene through the host's commands to check the kitchen. It covers planted
 * slots filling to nine, the board turning a long enough press into chips, a level-3 pea plant
 * working without a click, and a wrap taking one of each filling before it moves to a table spot.
 * Each test calls Start itself, so its waits count from that scene's load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class KitchenTests : Play
{
    /// <summary>
    /// Looks the slot up by object name on every call, so each count is read after the latest wait.
    /// </summary>
    static Equipt_Item_Slot Slot(string name) => Named(name).GetComponent<Equipt_Item_Slot>();

    [Fact]
    public void Plants_fill_their_slots_and_the_board_sends_nine_chips()
    {
        Start("game_play");
        Click("Corn");
        Click("Cabbage");
        // Eight seconds after the clicks, both slots hold 9 and the corn plant is no longer
        // playing.
        Wait(8);
        Assert.True(Printed("sound plan"));
        Assert.Equal(9, Slot("CornSlot").Itme_Count);
        Assert.Equal(9, Slot("CabbageSlot").Itme_Count);
        Assert.False(Slot("CornSlot").plan_is_play());

        Assert.NotNull(Named("BoardTortilla"));
        // A one-second press gives no chips, but the 1.2-second press after it gives nine chips
        // two seconds later, and the board tortilla stays in place.
        Run("press Board");
        Wait(1);
        Run("release");
        Assert.Equal(0, Slot("ChipSlot").Itme_Count);
        Run("press Board");
        Wait(1.2f);
        Run("release");
        Wait(2);
        Assert.Equal(9, Slot("ChipSlot").Itme_Count);
        Assert.NotNull(Named("BoardTortilla"));
    }

    [Fact]
    public void Pea_plant_at_level_3_shoots_by_itself()
    {
        // The stored level is raised before Start so the scene loads with it; the corn slot
        // staying at 0 shows nothing else filled unclicked.
        Save.get_item_list().Find(i => i.name == Equipment_Name.豌豆槽).itemLevel = 3;
        Start("game_play");
        Wait(7);
        Assert.Equal(9, Slot("PeaSlot").Itme_Count);
        Assert.True(Slot("PeaSlot").Plan.gameObject.activeSelf);
        Assert.Equal(0, Slot("CornSlot").Itme_Count);

        Click("Pea");
        Wait(1);
        var plan = Slot("PeaSlot").Plan;
        Assert.Equal(new[] { "PeaPlantLv3" }, plan.lv_modle.Where(m => m.activeSelf).Select(m => m.name));
    }

    [Fact]
    public void A_wrap_takes_each_filling_once_and_goes_to_a_table_spot()
    {
        Start("game_play");
        Click("Corn");
        Wait(7);
        Tap("WrapMaker");
        Wait(0.5f);
        var wrap = Find<Shawema_Manager>().On_Creat_Shawema;
        Assert.True(wrap.IS_inite);
        Tap("CornSlot");
        Wait(0.6f);
        // Tapping the same slot again takes nothing more: the count drops only from 9 to 8, and
        // the wrap holds one 玉米 key.
        Tap("CornSlot");
        Wait(0.6f);
        Assert.Equal(8, Slot("CornSlot").Itme_Count);
        Assert.Equal(new[] { creat_Item.玉米 }, wrap.Complite_Items.Keys);

        Tap(wrap.transform.position);
        Wait(0.5f);
        var done = Find<Shawema_Manager>().complite_list[0];
        Assert.Equal(new[] { creat_Item.玉米 }, done.added_item);
        Assert.Equal(Find<Shawema_Manager>().shawema_shaders[0].transform.position, done.transform.position);
        Assert.False(wrap.gameObject.activeSelf);
    }
}
