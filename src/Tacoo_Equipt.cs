/*
 * Adds shawema through Shawema_Manager at this equipment's position. At level 1 each equipt_Action
 * adds one. Level 2 turns on the manager's automatic mode, shows the animator and adds one at
 * once. The "Auto_spawn_Tacoo" event is subscribed at every level and adds one, with the animation
 * trigger, each time it fires.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class Tacoo_Equipt : Equipment_Base
{
    public bool is_Auto;
    public Animator an;
    public override void Inite_equipt(Equipment_Data data)
    {
        base.Inite_equipt(data);
        if (data.Equit_Lv == 2) {
            is_Auto = true;
            SigleManger_Mono<Shawema_Manager>.Instance.Auto_add_shawema = true;
            an.gameObject.SetActive(true);
            Auto_spawn_Tacoo();
            SigleManger_Mono<Zombie_Manager>.Instance.Up_Spawn_Cd(0.1f);
        }
        SigleManger<EventManager>.instatnce.AddEvent("Auto_spawn_Tacoo", Auto_spawn_Tacoo) ;
    }

    private void OnDestroy() {
        SigleManger<EventManager>.instatnce.RemoveEvent("Auto_spawn_Tacoo", Auto_spawn_Tacoo) ;
    }
    public override void equipt_Action()
    {
        base.equipt_Action();
        spawn_Tacoo();
    }

    public void spawn_Tacoo() {
        // At level 2 manual actions add nothing.
        if (is_Auto) {
            return;
        }
            SigleManger_Mono<Shawema_Manager>.Instance.add_Shaweima(transform.position);
    }

    public void Auto_spawn_Tacoo() {
        an.SetTrigger("play");
        SigleManger_Mono<Shawema_Manager>.Instance.add_Shaweima(transform.position);
    }
}
