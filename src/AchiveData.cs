using System;
using UnityEngine;

[Serializable]
public class AchiveData
{
   
    public AchiveData()
    {
      
    }

    /// <summary>
    /// Copy constructor; add every new field here, or Load_Data returns defaults.
    /// </summary>
    public AchiveData(AchiveData data)
    {
      
    }
}
