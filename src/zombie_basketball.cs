/*
 * A customer zombie whose argue action also fires the atk trigger. shoot_basketball plays a sound
 * and has Zombie_Manager spawn a ball at shoot_point offset from its position, shown by a 0.4 wire
 * sphere when the object is selected.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Zombie_basketball : Zombie_Base
{
    public Vector3 shoot_point;
    public override void Argue_Action()
    {
        base.Argue_Action();
        an.SetTrigger("atk");
    }
    public void shoot_basketball()
    {
        audio_play.playe_audio("ball");
        SigleManger_Mono<Zombie_Manager>.Instance.Spaw_Baseketball(transform.position + shoot_point);
    }
    void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position + shoot_point, 0.4f);
    }
}
