/*
 * Tank customer that also fires the "spawn" animator trigger when arguing; spawn_thief launches a
 * flying thief from drop_thief_point.
 */
using DG.Tweening;
using UnityEngine;

public class Zombie_Tank : Zombie_Base
{
    public Vector3 drop_thief_point;

    public override void Argue_Action()
    {
        base.Argue_Action();
        an.SetTrigger("spawn");

    }

    public void spawn_thief()
    {
        Vector3 point = drop_thief_point;
        // When flipX is set, the x offset is mirrored: (1, 0.5) becomes (-1, 0.5).
        point.x *= zombie_sprite.flipX ? -1 : 1;
        SigleManger_Mono<Zombie_Manager>.Instance.tank_spawn_thief(transform.position + point);
    }



    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position + drop_thief_point, 0.4f);
    }
}
