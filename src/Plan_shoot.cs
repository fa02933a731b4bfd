/*
 * Animates a shooter that sends items of one type to an Equipt_Item_Slot. The four-argument
 * inite_plan binds the slot, item and level unless is_inite is set, then shows the shooter and
 * starts the "shoot" animation. shoot_item spawns an item that tweens to the slot and adds to it
 * on arrival; once the slot reports IsMax, it stops the animation and hides the shooter instead.
 * solo_shoot_anim and solo_shoot give single shots through the "solo_shoot" trigger. Level 3, set
 * through the one-argument inite_plan, makes the shooter automatic, which blocks single shots and
 * hiding.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Plan_shoot : MonoBehaviour
{
    public Animator an;
    public bool isplay;
    public Equipt_Item_Slot parent_slot;
    public creat_Item item;
    public Vector3 target;
    public GameObject bullet;

    public Vector3 shoot_point;

    public bool is_inite;
    public bool self_inite;

    public bool is_auto;


    public List<GameObject> lv_modle;
    public List<SpriteRenderer> effect_image;

    public Audio_player audio_play;
    void Start()
    {
        
    }
    public void inite_plan(int equip_lv) {
        foreach (var item in lv_modle)
        {
            item.SetActive(false);
        }
        if (equip_lv == 3) {
            is_auto = true;
        }
        // Levels start at 1, and values below 1 clamp to index 0. Example: level 3 shows
        // lv_modle[2] and sets "lv" to 2.
        lv_modle[equip_lv-1 < 0 ? 0 : equip_lv -1].SetActive(true);
        an.SetInteger("lv",equip_lv - 1 < 0 ? 0 : equip_lv - 1);
    }
    public void inite_plan(creat_Item _item, Vector3 _target, Equipt_Item_Slot slot,int equip_lv) {
        if (!is_inite)
        {
            parent_slot = slot;
            item = _item;
            target = _target;
            // Levels count from 1; the models and "lv" from 0, as in the overload above.
            equip_lv = equip_lv - 1 < 0 ? 0 : equip_lv - 1;
            an.SetInteger("lv",equip_lv);
            // Model switching is skipped when no level models are assigned; the animator level is
            // still set.
            if (lv_modle != null && lv_modle.Count > 0) {
                foreach (var item in lv_modle)
                {
                    item.SetActive(false);
                }
                lv_modle[equip_lv ].SetActive(true);
            }
        }
        gameObject.SetActive(true);
        isplay = true;
        an.SetBool("shoot",true);
    }
    public void shoot_item() {
        // The slot is checked before each spawn, so items already in flight still add to the slot
        // after IsMax is seen.
        if (parent_slot.IsMax) {
            Debug.Log("fill_complite");
            an.SetBool("shoot",false);
            Return_Plan();
            return;
        }
        audio_play.playe_audio("shoot");
            GameObject item_bullt = SigleManger_Mono<Spawn_Manager>.Instance.spawn_bullet(item);
            item_bullt.gameObject.SetActive(true);
            item_bullt.transform.position = transform.position + shoot_point;
            // The item returns to the pool and counts toward the slot only on arrival, after 0.3
            // seconds here and 0.5 seconds for a single shot.
            item_bullt.transform.DOMove(parent_slot.transform.position, 0.3f).onComplete = () => {
                SigleManger_Mono<Spawn_Manager>.Instance.return_Obj(item_bullt);
                parent_slot.Add_Item();
            };
    }
    public void solo_shoot_anim() {
        if (is_auto) {
            return;
        }
        if (parent_slot.IsMax) {
            return;
        }
        an.SetTrigger("solo_shoot");
    }
    public void solo_shoot() {
        audio_play.playe_audio("shoot");
        GameObject item_bullt = SigleManger_Mono<Spawn_Manager>.Instance.spawn_bullet(item);
        item_bullt.gameObject.SetActive(true);
        item_bullt.transform.position = transform.position + shoot_point;
        item_bullt.transform.DOMove(parent_slot.transform.position, 0.5f).onComplete = () => {
            SigleManger_Mono<Spawn_Manager>.Instance.return_Obj(item_bullt);
            parent_slot.Add_Item();
        };
    }
    public void Return_Plan() {
        // Automatic shooters stay visible and keep isplay set.
        if (is_auto) {
            return;
        }
        isplay= false;
        gameObject.SetActive(false);
    }
    
    public void Frezon_plan() {
        // Materials change only while the shooter is active, but the animator speed is set either
        // way.
        foreach (var item in effect_image)
        {
            if (gameObject.activeSelf) {
                item.material = SigleManger_Mono<Equipment_Manager>.Instance.frezon_mate;
            }
        }
        an.speed = 0;
    }
    public void UnFrezon_plan () {
        foreach (var item in effect_image)
        {
            if (gameObject.activeSelf) {
                 item.material = SigleManger_Mono<Equipment_Manager>.Instance.normal_mate;
            }
        }
        an.speed = 1;
    }
}
