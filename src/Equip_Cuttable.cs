/*
 * Runs a timed cutting station. An item is loaded through add_Yumi_fill or fill_Itme. A player
 * action starts the cut, or at level 2 showing the item does. Update then moves cut_Value toward 1
 * over Cut_time seconds and shows a progress bar. When the cut finishes, the output is held in
 * had_item until Check_slot_stat reports room. The shoot_yumi_fill coroutine then flies nine
 * spawned items to another piece of equipment and asks for a new fill through Auto_Fill_Action.
 * The flags had_Yumi, had_item, is_Cut and slot_emopty together decide which step runs next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Equip_Cuttable : Equipment_Base
{
    public Animator an;
    public float Cut_time;
    public float cut_Value;
    public GameObject slider_part;
    public Image Cut_Slider;

    public bool is_Cut;
    public bool had_Yumi;
    public bool had_item;

    public GameObject yumi_image;
    public GameObject Cut_image;

    public GameObject Flowe_image;

    public GameObject complite_part;

    public bool is_auto;
    public bool slot_emopty;

    /// <summary>
    /// Position captured at init. The reject shake in Cut_Yumi snaps back here first, so repeated
    /// shakes do not drift the station.
    /// </summary>
    public Vector3 orignal_point;
    public override void Inite_equipt(Equipment_Data data)
    {
        base.Inite_equipt(data);
        orignal_point = transform.position;
        slider_part.gameObject.SetActive(false);
        yumi_image.gameObject.SetActive(false);
        complite_part.SetActive(false);
        // Level 2 switches to automatic mode: cutting starts whenever an item is shown, and
        // Cut_Yumi and Stop_Cut do nothing.
        if (data.Equit_Lv == 2) {
            Flowe_image.SetActive(true);
            Cut_image.SetActive(false);
            an.SetBool("auto", true);
            is_auto = true;
            SigleManger_Mono<Zombie_Manager>.Instance.Up_Spawn_Cd(0.1f);
        }
    }

    public override void equipt_Action()
    {
        base.equipt_Action();
        if (is_Cut == false)
        {
            Cut_Yumi();
        }
    }

    public override void fill_Itme() {
        base.fill_Itme();
        show_yumi();
    }
    public bool add_Yumi_fill() {
        // Refuses a second load while an uncut item or a finished, undelivered item is present;
        // the return value tells the caller whether the load was taken.
        if (had_Yumi || had_item) {
            return false;
        }
        had_Yumi = true;
        return true;
    }
    public void show_yumi() {
        yumi_image.gameObject.SetActive(true);
        if (is_auto) {
            is_Cut = true;
            an.SetBool("cut", true);
        }
    }
    public void Cut_Yumi() {
        if (is_auto) {
            return;
        }
        // With nothing loaded the station only shakes. Pausing tweens and resetting the position
        // first keeps overlapping shakes from moving it off its spot.
        if (had_Yumi == false) {
            transform.DOPause();
            transform.position = orignal_point;
            transform.DOShakePosition(0.3f, 0.1f, 10, fadeOut: true, snapping: false, randomnessMode: ShakeRandomnessMode.Full);
            return;
        }
        is_Cut = true;
        an.SetBool("cut", true);
    }
    public void Stop_Cut()
    {
        if (is_auto) {
            return;
        }
        is_Cut = false;
        an.SetBool("cut", false);
    }
    public override void Update()
    {
        base.Update();
        if (is_Cut == true)
        {
            // Example: with Cut_time 2 at 60 frames per second each frame adds about 0.0083, so
            // the bar fills in about 2 seconds. The value can pass 1 by one step, hence the clamp
            // for the fill amount.
            cut_Value += Time.deltaTime / Cut_time;
            Cut_Slider.fillAmount = Mathf.Clamp01(cut_Value);
            slider_part.SetActive(true);
            if (cut_Value >= 1)
            {
                Complite_Cut();
            }
        }
    }
    public void Complite_Cut()
    {
        if (is_auto) {
            is_Cut = false;
            an.SetBool("cut", false);
        }
        yumi_image.SetActive(false);
        complite_part.SetActive(true);
        is_Cut = false;
        had_Yumi = false;
        cut_Value = 0;
        slider_part.SetActive(false);
        had_item= true;
        // If the slot already reported room, delivery starts now and had_item is cleared;
        // otherwise the output waits for Check_slot_stat.
        if (slot_emopty) {
            StartCoroutine(shoot_yumi_fill());
            had_item = false;
        }
    }
    public IEnumerator shoot_yumi_fill() {
        // data is the target equipment found by name. Finding it clears slot_emopty, so the next
        // completion waits for a fresh slot report.
        bool is_gethave = SigleManger_Mono<Equipment_Manager>.Instance.Get_Equipment(Equipment_Name.玉米饼槽,out Equipment_Base data);
        if (is_gethave) {
            slot_emopty = false;
        }
        // Nine items leave 0.1 seconds apart. Each one, on arrival, calls fill_Itme on the target
        // and goes back to the spawn pool.
        for (int i = 0; i < 9; i++)
        {
            GameObject newfill = SigleManger_Mono<Spawn_Manager>.Instance.spawn_bullet(creat_Item.玉米饼);
            newfill.transform.position = transform.position;
            newfill.transform.DOMove(data.transform.position, 0.5f).onComplete+= () => {
                data.fill_Itme();
                SigleManger_Mono<Spawn_Manager>.Instance.return_Obj(newfill);
            };
            yield return new WaitForSeconds(0.1f);
        }
        complite_part.SetActive(false);
        Auto_Fill_Action();
    }
    public void Check_slot_stat(int count) {
        // A count of 5 or more marks the slot as ready. A finished item ships at once; otherwise
        // readiness is kept in slot_emopty for the next completion.
        if (count >= 5) {
            if (had_item) {
                had_item = false;
                StartCoroutine(shoot_yumi_fill());
            }
            else {
                slot_emopty = true;
            }
        }
    }

    public override void Auto_Fill_Action()
    {
        base.Auto_Fill_Action();
        // Requests a refill with argument 1 only when nothing is loaded and no finished item is
        // waiting.
        if (had_Yumi == false && had_item == false) {
            auto_fill?.Invoke(1);
        }
    }
}
