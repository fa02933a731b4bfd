/*
 * Holds the serialized save state: the day, coins, two volume levels, a game time, a clock value,
 * two flags and a list of item levels. The default constructor fills that list from
 * Equipment_Name, and the copy constructor builds a separate copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AchiveData
{
    public int day = 1;
    public int coins;
    public float bgm_volum = 1;
    public float vxf_volum = 1;
    public int game_time = 180;
    public int zombieking_clock;
    public bool is_newgame = true;
    public bool is_sanlian;
    public List<StroeItemData> item_list = new List<StroeItemData>();

    public AchiveData()
    {
        // 商店里的装备从 0 级开始，戴夫 1 级；三个食材槽不在商店里
        foreach (Equipment_Name name in Enum.GetValues(typeof(Equipment_Name)))
        {
            // Only these three enum values are skipped, so each other Equipment_Name gets exactly
            // one entry, in enum order.
            if (name == Equipment_Name.玉米槽 || name == Equipment_Name.卷心菜槽 || name == Equipment_Name.玉米饼槽)
                continue;
            item_list.Add(new StroeItemData(name, name == Equipment_Name.戴夫 ? 1 : 0));
        }
    }

    /// <summary>
    /// Reading data.day throws NullReferenceException when data is null, which happens when a
    /// failed Load returns default.
    /// </summary>
    public AchiveData(AchiveData data)
    {
        day = data.day;
        coins = data.coins;
        bgm_volum = data.bgm_volum;
        vxf_volum = data.vxf_volum;
        game_time = data.game_time;
        zombieking_clock = data.zombieking_clock;
        is_newgame = data.is_newgame;
        is_sanlian = data.is_sanlian;
        // Each entry is rebuilt from name and itemLevel, so the copy does not share item objects
        // with the source.
        item_list = data.item_list.ConvertAll(i => new StroeItemData(i.name, i.itemLevel));
    }
}
