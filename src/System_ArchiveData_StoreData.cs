/*
 * Holds the player's saved record behind one shared instance: the record is read through
 * Archidata_system on first use and every setter writes the whole record back at once.
 * is_zombieking lives only on the instance and is never saved.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class StroeItemData
{
    public Equipment_Name name;
    public int itemLevel;

    /// <summary>
    /// An item made empty has the first Equipment_Name and level 0.
    /// </summary>
    public StroeItemData()
    {
    }

    public StroeItemData(Equipment_Name _name, int level)
    {
        name = _name;
        itemLevel = level;
    }
}

/// <summary>
/// 玩家存档：第一次使用时读取，每次修改后通过 Archidata_system 保存
/// </summary>
public class System_ArchiveData_StoreData : PersistentSingleton<System_ArchiveData_StoreData>
{
    public const string File_name = "AchiveData";

    //菜单选择僵王关时设置，不存档
    public bool is_zombieking;

    AchiveData data;

    AchiveData Data
    {
        get
        {
            if (data == null)
            {
                // Loading is lazy, here on first use; a null from Load gives a fresh record that
                // is saved only at the next change.
                data = Archidata_system.Load<AchiveData>(File_name) ?? new AchiveData();
            }
            return data;
        }
    }

    void save()
    {
        Archidata_system.Save(File_name, Data);
    }

    public int get_day() { return Data.day; }
    public void set_day(int day) { Data.day = day; save(); }

    /// <summary>
    /// 本局进行的天数；僵王倒计时大于 0 时减一
    /// </summary>
    public int next_day()
    {
        // day itself never changes here; the clock counts down and stops at 0: 2 gives 1, 1 gives
        // 0, and 0 stays 0 with no save.
        if (Data.zombieking_clock > 0)
        {
            Data.zombieking_clock--;
            save();
        }
        return Data.day;
    }

    public int get_game_time() { return Data.game_time; }
    public List<StroeItemData> get_item_list() { return Data.item_list; }

    public int get_zombie_clock() { return Data.zombieking_clock; }
    public void add_zombieking_clock(int count) { Data.zombieking_clock += count; save(); }

    public int GetData_currentCoins() { return Data.coins; }
    public void SetData_IncreaseCurrentCoin(int count) { Data.coins += count; save(); }

    public float Get_bgm_volum() { return Data.bgm_volum; }
    public void set_bgm_volum(float value) { Data.bgm_volum = value; save(); }
    public float Get_Vxf_volum() { return Data.vxf_volum; }
    public void set_Vxf_volum(float value) { Data.vxf_volum = value; save(); }

    public bool get_newgame() { return Data.is_newgame; }
    public void set_isnewgame(bool value) { Data.is_newgame = value; save(); }

    public bool get_sanlian() { return Data.is_sanlian; }
    public void set_sanlian(bool value) { Data.is_sanlian = value; save(); }

    public void clear_data()
    {
        // Replaces the whole record and saves it; is_zombieking stays.
        data = new AchiveData();
        save();
    }
}
