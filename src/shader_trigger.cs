/*
 * Each instance marks one grill place. An object on the "shawe" layer entering it lights that
 * place's highlight and sets the grill's put_number to this index, so placement code knows the
 * target. Leaving undoes both.
 */
using UnityEngine;

public class shader_trigger : MonoBehaviour
{
     public Equipment_cook_slot cook_slot;
    public int number;
    private void OnTriggerEnter2D(Collider2D collision)
    {
         if (collision.gameObject.layer==LayerMask.NameToLayer("shawe"))
         {
            // number must be a valid index into shawema_shader.
            cook_slot.shawema_shader[number].SetActive(true);
            cook_slot.put_number = number;
            Debug.Log("enter");
         }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("shawe"))
        {
            cook_slot.shawema_shader[number].SetActive(false);
            // Leaving sets -1, no slot, as the grill's own exit handler does.
            cook_slot.put_number = -1;
            Debug.Log("exite");
        }
    }
}
