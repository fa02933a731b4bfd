/*
 * Inherits all Equipt_Item_Slot behaviour unchanged, as a separately attachable component.
 */
using UnityEngine;

public class Equipt_wandou_slot : Equipt_Item_Slot
{
  
}
