/*
 * Lets the player drag this equipment onto a shawema and registers its item with Shawema_Manager's
 * max_fill_item at init. On equipt_Action it searches the equip layer within 1.5 units for a
 * shawema that accepts the item. On a match it snaps above it, plays the animation and stops
 * dragging; otherwise it tweens back to its start point. Spaw_lajiao puts it back and re-enables
 * dragging.
 */
using UnityEngine;
using DG.Tweening;

public class Equip_Lajiao_shas : Equipment_Base
{
    public Animator an;
    public Vector3 orignl_point;
    public bool is_return;

    public bool is_play;
    public input_contol input_c;
    public override void Inite_equipt(Equipment_Data data)
    {
        base.Inite_equipt(data);
        orignl_point = transform.position;
        SigleManger_Mono<Shawema_Manager>.Instance.max_fill_item.Add(creat_Item.番茄酱);

    }
    public void Drag_Moth(Vector3 follow_point)
    {   
        // Drag input is ignored while the return tween runs.
        if (is_return) {
            return;
        }
        transform.position = follow_point;
    }
    public override void equipt_Action()
    {
        base.equipt_Action();
        check_On_shawema();
    }
    public void check_On_shawema() {
        if (is_return) {
            return;
        }
        Collider2D[] coll = Physics2D.OverlapCircleAll(transform.position, 1.5f, LayerMask.GetMask("equip"));
        if (coll.Length > 1) {
            foreach (var item in coll)
            {
                if (item.tag == "shawema" && item.TryGetComponent<shawema>(out shawema shawema_) && shawema_.Add_Shashi(creat_Item.番茄酱)) {
                    is_play = true;
                    shawema_.wait_fill_time = 0.5f;
                    // Sits 0.5 units above the accepting shawema; is_play then keeps it there
                    // until Spaw_lajiao.
                    transform.position = shawema_.transform.position + Vector3.up * 0.5f;
                    an.SetTrigger("play");
                    SigleManger_Mono<Shawema_Manager>.Instance.add_Shashi(creat_Item.番茄酱);
                    input_c.stop_drag();
                    return;
                }
            }
        }
        return_orignl_point();
    }
    public void Spaw_lajiao() {
        transform.position = orignl_point;
        input_c.start_drag();
        is_play = false;
    }
    public void return_orignl_point()
    {
        // is_return blocks a second return tween while one runs. is_play keeps the equipment on
        // the shawema after a successful drop.
        if (is_return || is_play) {
            return;
        }
        is_return = true;
        transform.DOMove(orignl_point, 1).onComplete = () => {
            is_return = false;
        };
    }
}
