using UnityEngine;

/// <summary>
/// Highlight marker for one grill slot. It tells the grill which slot index a dragged wrap is
/// hovering over.
/// </summary>
public class shader_trigger : MonoBehaviour
{
     public Equipment_cook_slot cook_slot;
    public int number;
    private void OnTriggerEnter2D(Collider2D collision)
    {
         if (collision.gameObject.layer==LayerMask.NameToLayer("shawe"))
         {
            this.gameObject.SetActive(true);
            cook_slot.put_number = number;
            Debug.Log("enter");
         }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("shawe"))
        {
            this.gameObject.SetActive(false);
            // Leaving sets the value to 0, not -1. This matches slot 0's number.
            cook_slot.put_number = 0;
            Debug.Log("exite");
        }
    }
}
