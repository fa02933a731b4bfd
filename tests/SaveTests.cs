/*
 * Checks the save layer from three sides. First, System_ArchiveData_StoreData's defaults, its day
 * and king-clock rules, and clearing. Second, Archidata_system's calls to save, load, check and
 * delete a file. Third, ArchiveData_manager, which creates the save file and hands out copies of
 * its data. A second store instance that sees a change shows the change was written, not just held
 * in memory.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : Fresh
{
    [Fact]
    public void Store_starts_with_the_defaults_in_an_empty_folder()
    {
        var store = new System_ArchiveData_StoreData();
        Assert.Equal(1, store.get_day());
        Assert.Equal(0, store.GetData_currentCoins());
        Assert.Equal(1f, store.Get_bgm_volum());
        Assert.Equal(1f, store.Get_Vxf_volum());
        Assert.Equal(180, store.get_game_time());
        Assert.Equal(0, store.get_zombie_clock());
        Assert.True(store.get_newgame());
        Assert.False(store.get_sanlian());
        var items = store.get_item_list();
        Assert.Equal(12, items.Count);
        Assert.DoesNotContain(items, i => i.name == Equipment_Name.玉米槽 || i.name == Equipment_Name.卷心菜槽 || i.name == Equipment_Name.玉米饼槽);
        // Every stored item starts at level 0 except 戴夫, which starts at 1.
        Assert.All(items, i => Assert.Equal(i.name == Equipment_Name.戴夫 ? 1 : 0, i.itemLevel));
    }

    [Fact]
    public void A_change_is_there_after_a_fresh_load()
    {
        var store = new System_ArchiveData_StoreData();
        store.set_day(4);
        store.SetData_IncreaseCurrentCoin(50);
        store.set_bgm_volum(0.25f);
        store.set_isnewgame(false);
        var again = new System_ArchiveData_StoreData();
        Assert.Equal(4, again.get_day());
        Assert.Equal(50, again.GetData_currentCoins());
        Assert.Equal(0.25f, again.Get_bgm_volum());
        Assert.False(again.get_newgame());
    }

    [Fact]
    public void Next_day_counts_the_king_clock_down_and_stops_at_zero()
    {
        Save.set_day(3);
        Save.add_zombieking_clock(1);
        // With the clock at 1, next_day from day 3 returns 3 and brings the clock to 0. A second
        // call again returns 3 and leaves the clock at 0, so it never goes negative.
        Assert.Equal(3, Save.next_day());
        Assert.Equal(0, Save.get_zombie_clock());
        Assert.Equal(3, Save.next_day());
        Assert.Equal(0, Save.get_zombie_clock());
    }

    [Fact]
    public void Clear_data_brings_the_defaults_back_and_saves_them()
    {
        Save.set_day(9);
        Save.SetData_IncreaseCurrentCoin(300);
        Save.set_sanlian(true);
        Save.clear_data();
        Assert.Equal(1, Save.get_day());
        Assert.Equal(0, Save.GetData_currentCoins());
        Assert.False(Save.get_sanlian());
        // clear_data also writes the defaults, so a new instance reads day 1 too.
        Assert.Equal(1, new System_ArchiveData_StoreData().get_day());
    }

    [Fact]
    public void Archidata_system_gives_null_for_a_missing_or_broken_file()
    {
        Assert.Null(Archidata_system.Load<AchiveData>("missing"));
        // Unparsable text makes Load return null rather than throw, the same as a file that does
        // not exist.
        File.WriteAllText(Path.Combine(SaveDir, "broken"), "{ day: ");
        Assert.Null(Archidata_system.Load<AchiveData>("broken"));
    }

    [Fact]
    public void Archidata_system_saves_checks_and_deletes_a_file()
    {
        Assert.False(Archidata_system.SaveFileExists("slot"));
        Archidata_system.Save("slot", new AchiveData { day = 6 });
        Assert.True(Archidata_system.SaveFileExists("slot"));
        Assert.Equal(6, Archidata_system.Load<AchiveData>("slot").day);
        Archidata_system.DeleteSaveFile("slot");
        Assert.False(Archidata_system.SaveFileExists("slot"));
    }

    [Fact]
    public void ArchiveData_manager_makes_the_save_file_and_hands_out_copies()
    {
        Save.set_day(5);
        ArchiveData_manager manager = null;
        Engine.RegisterScene("save_test", () => manager = new GameObject("ArchiveData_manager").AddComponent<ArchiveData_manager>());
        Engine.LoadNow("save_test");
        // One host frame lets the component start up before the file, Instance and Data are
        // checked.
        Engine.Step(Host.Frame);
        Assert.True(Archidata_system.SaveFileExists(manager.Fill_name));
        Assert.Same(manager, ArchiveData_manager.Instance);
        Assert.Equal(5, manager.Data.day);

        // Editing the returned copy, including the level of a nested item, leaves later Load_Data
        // results unchanged until Save_Data is called.
        var copy = manager.Load_Data();
        copy.day = 42;
        copy.item_list[0].itemLevel = 3;
        var again = manager.Load_Data();
        Assert.Equal(5, again.day);
        Assert.Equal(0, again.item_list[0].itemLevel);
        manager.Save_Data(copy);
        Assert.Equal(42, manager.Load_Data().day);
    }
}
