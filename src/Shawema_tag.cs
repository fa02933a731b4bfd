/*
 * Shows one tag for a creat_Item: Null hides the whole tag root, and any other value hides every
 * tag and activates the one at the enum's integer value.
 */
using System.Collections.Generic;
using UnityEngine;

public class Shawema_tag : MonoBehaviour
{
    public List<GameObject> tag_list;
    public GameObject tag_root;
    public void set_tag(creat_Item item = creat_Item.Null)
    {
        if(item == creat_Item.Null)
        {
            tag_root.SetActive(false);
            return;
        }
        tag_root.SetActive(true);
        foreach (var i in tag_list)
        {
            i.SetActive(false);
        }
        // tag_list must be ordered like creat_Item; a value past the end of the list throws.
        tag_list[(int)item].SetActive(true);
    }
}
