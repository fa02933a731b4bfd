/*
 * A ScriptableObject asset holding a list of equipment name and level pairs.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Equipment_Table", menuName = "Date/Equipment_Table")]
public class Equipment_Table : ScriptableObject
{

    public List<Equipment_Data> equipment_Table = new List<Equipment_Data>();
}

/// <summary>
/// Each entry pairs an equipment name with its level, which Inite_equipt copies onto the equipment.
/// </summary>
[System.Serializable]
public class Equipment_Data
{
    public Equipment_Name Name;
    public int Equit_Lv;
    public Equipment_Data()
    {

    }
    public Equipment_Data(Equipment_Name _name, int lv)
    {
        Name = _name;
        Equit_Lv = lv;
    }

}
