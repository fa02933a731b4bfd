/*
 * A customer that leaves once every order item is served, and that can then be tapped once while
 * leaving to pay again. Exit_Shop shrinks it and returns it through Zombie_Manager, which frees
 * its slot. If the order was complete, it switches to the equip layer and can be taken.
 * Take_zombie then pulls it back, sometimes drops a diamond, pays, and re_exit_shop sends it off
 * without freeing the slot a second time.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using static EventManager;

public class Zombie_Snow : Zombie_Base
{
    public bool is_Complite_Order;

    public bool is_Can_Take;

    public override void inite_Zombie(int counter_id)
    {
        base.inite_Zombie(counter_id);
        is_Complite_Order = false;
        gameObject.layer = LayerMask.NameToLayer("zombie");
    }

    /// <summary>
    /// Returns early while any order item still names a food; only an order that is all NUll counts
    /// as a served customer.
    /// </summary>
    public override void complite_order_state()
    {
      

        foreach (var food in order_menu)
        {
            if(food.food_name != food_type.NUll)
            {
                return;
            }
        }

        SigleManger_Mono<Game_Manager>.Instance.add_consumer();

        is_Complite_Order = true;

        Exit_Shop();
    }

    public override void Exit_Shop()
    {
        Is_Wait = false;
        change_anima("walk");
        UI_cavans.SetActive(false);
        foreach (var a in order_menu)
        {
            a.clear_list();
        }

        SigleManger<EventManager>.instatnce.InvokEvent("Compilite_zombie_order");

        zombie_sprite.flipX = true;

        audio_play.playe_audio("exit");

        Vector3 Exit_Direction = Vector3.up * 0.8f;

        // Relative move: 0.8 up from its current spot.
        transform.DOMove(Exit_Direction, 1.0f).SetRelative();

        transform.DOScale(0.8f , 1.0f).onComplete+= () =>
        {
            // Only a completed order can be taken; the layer is switched to equip here and set
            // back to zombie after the tap.
            is_Can_Take = is_Complite_Order;
            gameObject.layer = LayerMask.NameToLayer("equip");

            SigleManger_Mono<Zombie_Manager>.Instance.return_Zombie(this);

        };


    }


    public void Take_zombie()
    {

        if(!is_Can_Take)
        {
            return;
        }
        audio_play.playe_audio("hit");
        // Pauses this transform's running tweens, including the return move started by
        // return_Zombie.
        transform.DOPause();
        Vector3 Exit_Direction = Vector3.down * 0.8f;

        transform.DOMove(Exit_Direction, 0.1f).SetRelative();

        transform.DOScale(1.0f, 0.1f).onComplete += () =>
        {
            // Int roll from 0 to 99 below 5: a 5% chance of a diamond.
            if (Random.Range(0, 100) < 5)
            {
                SigleManger_Mono<Spawn_Manager>.Instance.spawn_diadamnd(transform.position);
            }
            gameObject.layer = LayerMask.NameToLayer("zombie");
            Pay_Cost(re_exit_shop,false);


        };

    }

    public void re_exit_shop()
    {

        // Cleared first, so it can be taken only once.
        is_Can_Take = false;
        an.speed = 0;
        zombie_sprite.transform.DOShakePosition(0.5f, 0.2f, 10, 90, false , true).onComplete += () =>
        {
            an.speed = 1;
            Vector3 Exit_Direction = transform.position + Vector3.up * 0.8f;
            transform.DOMove(Exit_Direction, 0.5f);

            transform.DOScale(0.8f, 0.5f).onComplete += () =>
            {
                // Passes false because the first return_Zombie already freed the slot.
                SigleManger_Mono<Zombie_Manager>.Instance.return_Zombie(this , false);

            };


        };


    }
}
