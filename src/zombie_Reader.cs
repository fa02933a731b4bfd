/*
 * A customer that, on exit, moves its sprite to sorting order -1, fires the order-done event,
 * flips around and shrinks to 0.8 in place over 0.5 s; Zombie_Manager.return_Zombie then frees its
 * slot.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using static EventManager;

public class zombie_Reader : Zombie_Base
{
    public override void Exit_Shop()
    {
        Is_Wait = false;
        zombie_sprite.sortingOrder = -1;
        SigleManger<EventManager>.instatnce.InvokEvent("Compilite_zombie_order");
        change_anima("walk");
        UI_cavans.SetActive(false);
        foreach (var a in order_menu)
        {
            a.clear_list();
        }
        zombie_sprite.flipX = true;

        Vector3 Exit_Direction = transform.position + Vector3.up * 0.8f;

        transform.DOScale(0.8f, 0.5f).onComplete += () =>
        {
            SigleManger_Mono<Zombie_Manager>.Instance.return_Zombie(this);

        };
    }
}
