/*
 * Customer with several looks: each inite_Zombie shows one random model and points an and
 * zombie_sprite at it before the base setup, so the base code drives that model.
 */
using System.Collections.Generic;
using UnityEngine;

public class Zombie_normal : Zombie_Base
{
    public List<Animator> modle_list;

    public override void inite_Zombie(int counter_id)
    {
        int i = Random.Range(0, modle_list.Count);

        foreach(var item in modle_list)
        {
            item.gameObject.SetActive(false);
        }

        modle_list[i].gameObject.SetActive(true);

        an = modle_list[i];

        zombie_sprite = an.GetComponent<SpriteRenderer>();

        base.inite_Zombie(counter_id);
    }


    public override void Exit_Shop()
    {
        base.Exit_Shop();
    }
}
