/*
 * Spawn table asset: each row holds a zombie type, its relative spawn weight and the day it
 * unlocks.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class zombie_data
{
    public zombie_type zomb_type;
    public float spawn_rate;
    public int need_Days;
}

[CreateAssetMenu(fileName = "Zombie_Sheet", menuName = "Date/Zombie_Sheet")]
public class Zombie_Sheet : ScriptableObject
{
    public List<zombie_data> zombie_Datas = new List<zombie_data>();
}
