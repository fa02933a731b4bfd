/*
 * Activates the equipment named by a level's data list and derives a zombie level and a
 * zombie-king flag from which equipment is present. It also offers lookups and bulk actions over
 * the active equipment: clearing items, freezing one at random and setting all on fire. It picks
 * random slot positions too, preferring slots that still hold items.
 */
using System.Collections.Generic;
using UnityEngine;

public class Equipment_Manager : SigleManger_Mono<Equipment_Manager>
{
    public List<Equipment_Base> Has_equipment;
    public List<Equipment_Data> Test_list;
    public List<Equipt_Item_Slot> equip_slot;

    public bool water_mathci_lv_2;
    public Material normal_mate;
    public Material frezon_mate;
    //刷新僵尸等级
    public int spwan_zombie_level;
  
    public void Start()
    {
    }

    public void test_inite()
    {
        inite_equipte_mana(Test_list);

    }
    //根据关卡装备生成到控制器中，如果关卡数据
    public void inite_equipte_mana(List<Equipment_Data> data_list)
    {
        bool dasuan_ac = false;
        bool Kaojiao_ac = false;
        bool drink_ac = false;
        Test_list = new List<Equipment_Data>(data_list);
        // Example: 大蒜, 饮料机 and 阳光菇烤架 give a zombie level of 2, because 阳光菇烤架 adds nothing;
        // together the three set the zombie-king flag.
        spwan_zombie_level = 0;
        foreach (Equipment_Data i in data_list)
        {
            // Every matching pair is handled, so a duplicate data entry initializes the same
            // equipment twice and counts twice toward the zombie level.
            foreach (Equipment_Base o in Has_equipment)
            {
                if (o.equip_name == i.Name)
                {
                    switch (i.Name)
                    {
                        case Equipment_Name.大蒜:
                            dasuan_ac = true;
                            spwan_zombie_level++;
                            break;
                        case Equipment_Name.阳光菇烤架:
                            Kaojiao_ac = true;
                            break;
                        case Equipment_Name.饮料机:
                            drink_ac = true;
                            spwan_zombie_level++;
                            break;
                        case Equipment_Name.辣椒:
                            spwan_zombie_level++;
                            break;
                        case Equipment_Name.烤盘:
                            spwan_zombie_level++;
                            break;
                    }
                    o.gameObject.SetActive(true);
                    o.Inite_equipt(i);
                    o.isActive = true;

                }
            }
        }

        if (dasuan_ac && Kaojiao_ac && drink_ac)
        {
            SigleManger_Mono<Zombie_Manager>.Instance.had_zombie_king_equip = true;
           
        }
        // Auto output starts in a second pass, so every listed equipment is already active and
        // initialized before any Set_Auto runs.
        foreach (Equipment_Data i in data_list)
        {
            foreach (Equipment_Base o in Has_equipment)
            {
                if (o.equip_name == i.Name)
                {
                    o.Set_Auto();

                }
            }
        }
    }

    public bool Get_Equipment(Equipment_Name name, out Equipment_Base data)
    {
        data = Has_equipment.Find(i => i.equip_name == name);
        // The found equipment is still written to data when it is inactive, even though the call
        // returns false.
        if (data == null || !data.isActive)
        {
            return false;              
        }
        return data != null;
    }

    /// <summary>
    /// 获取一个随机的插槽
    /// </summary>
    /// <returns></returns>
    public Vector3 random_a_slot_point(out Equipment_Name name)
    {
        int index = 0;
        // When any slot holds items, only those slots are candidates; otherwise any slot can be
        // chosen. Either way, equip_slot must not be empty.
        if (equip_slot.FindAll(i => i.Itme_Count > 0).Count > 0)
        {
            index = Random.Range(0, equip_slot.FindAll(i => i.Itme_Count > 0).Count);

            name = equip_slot.FindAll(i => i.Itme_Count > 0)[index].equip_name;
            return equip_slot.FindAll(i => i.Itme_Count > 0)[index].transform.position;
        }
        index = Random.Range(0, equip_slot.Count);
        name = equip_slot[index].equip_name;
        return equip_slot[index].transform.position;
        
    }

    public List<Vector3> random_many_slot_point(out List<Equipment_Name> name)
    {
        List<Vector3> points = new List<Vector3>();
        name = new List<Equipment_Name>();
        List<Equipt_Item_Slot> remaining_slots = new List<Equipt_Item_Slot>(equip_slot);
        int index = 0;
        for (int i = 0; i < 3; i++)
        {
            // Picked slots are removed, so the three results are distinct and equip_slot needs at
            // least three slots. Names line up with points by index.
            index = Random.Range(0, remaining_slots.Count);
            points.Add(remaining_slots[index].transform.position);
            name.Add(remaining_slots[index].equip_name);
            remaining_slots.RemoveAt(index);
        }
        return points;

    }
    /// <summary>
    /// 将装备上的冰块飞出去
    /// </summary>
    public void fly_Equip_item()
    {
        // Only 大蒜, 阳光菇烤架 and 饮料机 are cleared, and each only when it is active.
        Equipment_Base equip;
        if (Get_Equipment(Equipment_Name.大蒜,out equip))
        {
            equip.Clear_Item();
        }
        if (Get_Equipment(Equipment_Name.阳光菇烤架, out equip))
        {
            equip.Clear_Item();
        }
        if (Get_Equipment(Equipment_Name.饮料机, out equip))
        {
            equip.Clear_Item();
        }
    }
    public void fly_all_Item()
    {
        foreach (Equipment_Base i in Has_equipment)
        {
            if (i.isActive)
            {
                i.Clear_Item();
            }
        }
    }



    public void Frezon_Random_equip()
    {
        // At least one active equipment must be able to freeze, or the random index has nothing to
        // select.
        List<Equipment_Base> can_frezon = Has_equipment.FindAll(i => i.isActive && i.Can_Frezon);
        can_frezon[Random.Range(0, can_frezon.Count)].frezon_state();
    }
    public void Fire_all_Item()
    {
        foreach (Equipment_Base i in Has_equipment)
        {
            if (i.isActive)
            {
                i.Fire_Item();
            }
        }
    }
}
