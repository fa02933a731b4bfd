/*
 * Drives a drink machine that takes cups from a pooled spawner, moves them to fill points and
 * fills them over fill_time seconds. At level 1 Fill_Cup_caco places a single caco cup, and
 * enbale_machi sets is_put. Update then calls Put_water each frame, which fills the cup and clears
 * is_put when the cup is full or missing. At level 2 Update keeps both a caco and a coffe cup in
 * place and fills them with no input. A full cup becomes draggable, and the Return_coca_Cup event
 * returns a cup to the pool and frees its slot for the next one. While frozen, Update skips all
 * filling and the animator stops.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class Equip_Water_match : Equipment_Base
{
    public Animator an;
    public Food_Info coca_Cup;
    public Food_Info coffe_Cup;
    /// <summary>
    /// Set only when the new cup's move tween ends, so filling cannot start while the cup is still
    /// flying from the stack; coca_Cup itself is assigned at once.
    /// </summary>
    public bool had_caco_Cup;
    public bool had_coffe_Cup;
    public Transform cup_stack;
    public Vector3 cup_stack_orignal;
    public Transform cup_fill_left_point;
    public Transform cup_fill_right_point;

    public Transform coca_anim;
    public Transform coffe_anim;

    public GameObject lv1_image;
    public  GameObject lv2_image;

    public GameObject  coffe_cup_stack;

    /// <summary>
    /// Seconds a cup takes to fill. It is copied into each spawned cup's water_obj, and level 2
    /// sets it to 1.2.
    /// </summary>
    public float fill_time;

    public float fill_Caco_Value;
    public float fill_coffe_Value;

    /// <summary>
    /// Shake latches: each allows one shake until cleared, so repeated frames do not restart the
    /// shake. They are cleared by enbale_machi, Stop_put_water, a cup return or freezing.
    /// </summary>
    public bool stack_shack;
    public bool cup_caco_shack;
    public bool cup_coffe_shack;

    public input_contol input_cont;

    public bool is_auto;
    public bool is_put;

    /// <summary>
    /// Sound name handed to each spawned cup's water_obj; level 2 picks a different one.
    /// </summary>
    public string fill_audio;

    public override void Inite_equipt(Equipment_Data data)
    {
        base.Inite_equipt(data);
        fill_audio = "water_1";
        // Level 2 moves the two fill points and their animations 0.4 units further apart to fit a
        // second cup, turns on automatic filling and shows the second cup stack.
        if (data.Equit_Lv == 2) {
            fill_audio = "water_2";
            SigleManger_Mono<Equipment_Manager>.Instance.water_mathci_lv_2 = true;
            cup_fill_left_point.position += Vector3.left * 0.4f;
            cup_fill_right_point.position += Vector3.right * 0.4f;

            coca_anim.position += Vector3.left * 0.4f;
            coffe_anim.position += Vector3.right * 0.4f;
            is_auto = true;
            lv2_image.gameObject.SetActive(true);
            SigleManger_Mono<Zombie_Manager>.Instance.Up_Spawn_Cd(0.05f);  
            coffe_cup_stack.SetActive(true); 
            fill_time = 1.2f;
        } else {
            lv1_image.gameObject.SetActive(true);
        }
        cup_stack_orignal = cup_stack.transform.position;
        // Added here and removed in OnDestroy, so a destroyed machine no longer receives cup
        // returns.
        SigleManger<EventManager>.instatnce.AddEvent<water_type>("Return_coca_Cup",Return_coca_Cup);
    }
    private void OnDestroy() {
        SigleManger<EventManager>.instatnce.RemoveEvent<water_type>("Return_coca_Cup",Return_coca_Cup);
    }
    public override void fill_Itme()
    {
        base.fill_Itme();
    }
    public void Fill_Cup_caco() {
        if (is_Frezon) {
            return;
        }
        // Level 1 only, and only while no caco cup exists, so repeated calls with a cup present do
        // nothing.
        if (coca_Cup == null && !is_auto) {
            Food_Info newCup = SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_info(food_type.饮料);
            newCup.stop_Drag();
            newCup.water_obj.Inite_Cup(water_type.caco);
            newCup.water = water_type.caco;
            newCup.Orignal = cup_fill_left_point.position;
            newCup.transform.position = cup_stack.position;
            newCup.water_obj.fill_time = fill_time;
            newCup.water_obj.audio_name = fill_audio;
            // On arrival the cup's water flags are cleared, and only then does had_caco_Cup become
            // true, which Put_water waits for.
            newCup.transform.DOMove(cup_fill_left_point.position,0.5f).onComplete+= () => {
                newCup.water_obj.is_fill = false;
                newCup.water_obj.fill_wate = false;
                had_caco_Cup= true;
            };
            coca_Cup  = newCup;
            fill_Caco_Value = 0;
        }
    }
    /// <summary>
    /// Same as Fill_Cup_caco but with no frozen or level check, and fill_wate is not cleared on
    /// arrival. Update calls it every frame at level 2, so a new cup appears as soon as the
    /// previous one is returned.
    /// </summary>
    public void Auto_Fill_Cup_caco() {
        if (coca_Cup == null) {
            Food_Info newCup = SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_info(food_type.饮料);
            newCup.stop_Drag();
            newCup.water_obj.Inite_Cup(water_type.caco);
            newCup.water = water_type.caco;
            newCup.Orignal = cup_fill_left_point.position;
            newCup.transform.position = cup_stack.position;
            newCup.water_obj.fill_time = fill_time;
            newCup.water_obj.audio_name = fill_audio;
            newCup.transform.DOMove(cup_fill_left_point.position,0.5f).onComplete+= () => {
                newCup.water_obj.is_fill = false;
                had_caco_Cup= true;
            };
            coca_Cup  = newCup;
            fill_Caco_Value = 0;
        }
    }

    /// <summary>
    /// Mirror of Auto_Fill_Cup_caco for the coffe cup at the right fill point.
    /// </summary>
    public void Auto_Fill_Cup_coffe() {
        if (coffe_Cup == null) {
            Food_Info newCup = SigleManger_Mono<Spawn_Manager>.Instance.spawn_Food_info(food_type.饮料);
            newCup.stop_Drag();
            newCup.water_obj.Inite_Cup(water_type.coffe);
            newCup.water = water_type.coffe;
            newCup.Orignal = cup_fill_right_point.position;
            newCup.transform.position = cup_stack.position;
            newCup.water_obj.fill_time = fill_time;
            newCup.water_obj.audio_name = fill_audio;
            newCup.transform.DOMove(cup_fill_right_point.position,0.5f).onComplete+= () => {
                newCup.water_obj.is_fill = false;
                had_coffe_Cup= true;
            };
            coffe_Cup  = newCup;
            fill_coffe_Value = 0;
        }
    }
    
    public override void Update()
    {
        base.Update();
        if (is_Frezon) {
            return;
        }
        // The automatic path runs every frame regardless of input; the manual path acts only while
        // is_put is set.
        if (is_auto) {
            Auto_Fill_Cup_caco();
            Auto_Fill_Cup_coffe();
            Auto_Put_Water();
        }
        else {
            Put_water();
        }
    }
    public override void equipt_Action()
    {
        base.equipt_Action();
    }

    public void enbale_machi() {
        Debug.Log("water");
        if (is_fire || is_Frezon) {
            return;
        }
        is_put = true;
        stack_shack = false;
        // Pressing with a placed but still empty cup gives a small inward punch on the level 1
        // image.
        if (had_caco_Cup && fill_Caco_Value == 0) {
            lv1_image.transform.DOPunchScale(Vector3.one* -0.1f,0.2f,10,1);
        }
    }
    public void Put_water() {
        if (!is_put) {
            return;
        }
        
            // With no cup in place, the cup stack shakes once and is_put is dropped, so the player
            // must press again after a cup arrives.
            if (had_caco_Cup == true) {
                // The value grows by deltaTime and is compared with fill_time, so a full cup takes
                // fill_time seconds.
                if (fill_Caco_Value < fill_time) {
                    if (an.GetBool("fill_coca") == false) {
                        an.SetBool("fill_coca",true);
                    }
                    fill_Caco_Value += Time.deltaTime;
                    coca_Cup.water_obj.fill_wate = true;
                    // Example: fill_time 1.2 at 60 frames per second takes 72 frames. On the frame
                    // the value reaches fill_time the cup becomes draggable. The next frame takes
                    // the else branch, which shakes the draggable cup once, clears is_put and
                    // stops the current sound.
                    if (fill_Caco_Value >= fill_time) {
                        an.SetBool("fill_coca",false);
                        audio_player.playe_audio("fill");
                        coca_Cup.enbale_Drag();
                        return;
                    }
                }
                else {
                    if (cup_caco_shack == false && coca_Cup.inpute.Can_Drag == true) {
                        cup_caco_shack = true;
                        coca_Cup.transform.DOPause();
                        // The cup is snapped back to its fill point, with z set to -0.4, so the
                        // shake starts from its resting place.
                        Vector3 pos = cup_fill_left_point.position;
                        pos.z = -0.4f;
                        coca_Cup.transform.position = pos ;
                        coca_Cup.transform.DOShakePosition(0.3f, 0.1f, 10, fadeOut: true, snapping: false, randomnessMode: ShakeRandomnessMode.Full);
                    }
                    is_put = false;
                    audio_player.stop_cur_sxf();
                    return;
                }
            }
            else {
                if (stack_shack == false) {
                    stack_shack= true;
                    cup_stack.DOPause();
                    cup_stack.position = cup_stack_orignal;
                    cup_stack.DOShakePosition(0.3f, 0.1f, 10, fadeOut: true, snapping: false, randomnessMode: ShakeRandomnessMode.Full);
                }
                is_put = false;
                return;
            }
        
    }

    /// <summary>
    /// Fills both cups independently each frame. Once a cup is full it shakes once and its water
    /// flag is cleared; if the cup reference is gone, the latch and animator flag reset.
    /// </summary>
    public void Auto_Put_Water() {
        if (had_caco_Cup == true) {
            if (fill_Caco_Value < fill_time) {
                if (an.GetBool("fill_coca") == false) {
                    an.SetBool("fill_coca",true);
                }
                fill_Caco_Value += Time.deltaTime;
                coca_Cup.water_obj.fill_wate = true;
                if (fill_Caco_Value >= fill_time) {
                    an.SetBool("fill_coca",false);
                    audio_player.playe_audio("fill");
                     coca_Cup.enbale_Drag();
                }
            }
            else {
                if (cup_caco_shack == false) {
                    cup_caco_shack = true;
                    coca_Cup.water_obj.fill_wate = false;
                    coca_Cup.transform.DOShakePosition(0.3f, 0.1f, 10, fadeOut: true, snapping: false, randomnessMode: ShakeRandomnessMode.Full);
                }
                if (coca_Cup == null) {
                    stack_shack = false;
                    cup_caco_shack = false;
                    an.SetBool("fill_coca",false);
                }
            }
        }
        // The coffe branch mirrors the caco branch with its own value, latch and animator bool.
        if (had_coffe_Cup == true) {
             if (fill_coffe_Value < fill_time) {
                if (an.GetBool("fill_coffe") == false) {
                    an.SetBool("fill_coffe",true);
                }
                fill_coffe_Value += Time.deltaTime;
                coffe_Cup.water_obj.fill_wate = true;
                if (fill_coffe_Value >= fill_time) {
                    an.SetBool("fill_coffe",false);
                    audio_player.playe_audio("fill");
                    coffe_Cup.enbale_Drag();
                    return;
                }
            }
            else {
                if (cup_coffe_shack == false) {
                    cup_coffe_shack = true;
                    coffe_Cup.water_obj.fill_wate = false;
                    coffe_Cup.transform.DOShakePosition(0.3f, 0.1f, 10, fadeOut: true, snapping: false, randomnessMode: ShakeRandomnessMode.Full);
                }
                if (coffe_Cup == null) {
                    stack_shack = false;
                    cup_coffe_shack = false;
                    an.SetBool("fill_coffe",false);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing at level 2 or while frozen. It clears the shake latches and the caco cup's
    /// water flag and stops the caco fill animation.
    /// </summary>
    public void Stop_put_water() {
        Debug.Log("up");
        if (is_auto || is_Frezon) {
            return;
        }
        stack_shack = false;
        cup_caco_shack = false;
        if (coca_Cup != null) {
            coca_Cup.water_obj.fill_wate = false;
        }
        an.SetBool("fill_coca",false);
    }
    /// <summary>
    /// Type caco frees the left slot and any other type frees the coffe slot. Clearing the cup
    /// reference lets the fill methods spawn a new cup.
    /// </summary>
    public void Return_coca_Cup(water_type type) {
        if (type == water_type.caco) {
            had_caco_Cup = false;
            cup_caco_shack = false;
            SigleManger_Mono<Spawn_Manager>.Instance.return_Food(coca_Cup);
            coca_Cup = null;
        }
        else {
            had_coffe_Cup = false;
            cup_coffe_shack = false;
            SigleManger_Mono<Spawn_Manager>.Instance.return_Food(coffe_Cup);
            coffe_Cup = null;
        }
    }

    public override void Clear_Item()
    {
        base.Clear_Item();
        Clear_Water();
    }
    /// <summary>
    /// Cups that exist fly off through Item_Fly and their slots are freed. Fill values are not
    /// reset here; they reset when the next cup is spawned.
    /// </summary>
    public void Clear_Water() {
        if (is_Frezon) {
            return;
        }
        is_put = false;
        if (had_caco_Cup) {
            had_caco_Cup = false;
            coca_Cup.Item_Fly();
            an.SetBool("fill_coca",false);
            coca_Cup = null;
        }
        if (had_coffe_Cup) {
            had_coffe_Cup = false;
            coffe_Cup.Item_Fly();
            an.SetBool("fill_coffe",false);
            coffe_Cup = null;
        }
    }

    public override void Unlock_damage_state()
    {
        // Hands off to the base only when the machine is burning or frozen.
        if (!is_fire && !is_Frezon) {
            return;
        }
        base.Unlock_damage_state();
    }
    public override void Fire_Item()
    {
        base.Fire_Item();
    }

    /// <summary>
    /// Cups are handed back through Return_food instead of flying off, and the had flags and fill
    /// animations are cleared.
    /// </summary>
    public override void destroy_Item()
    {
        base.destroy_Item();
        is_put = false;
        if (had_caco_Cup) {
            had_caco_Cup = false;
            coca_Cup.Return_food();
            an.SetBool("fill_coca",false);
        }
        if (had_coffe_Cup) {
            had_coffe_Cup = false;
            coffe_Cup.Return_food();
            an.SetBool("fill_coffe",false);
        }
    }
    /// <summary>
    /// Freezing sets animator speed 0, clears the shake latches and freezes each held cup.
    /// Unfreezing only clears each cup's water_obj.is_frezon and restores speed 1.
    /// </summary>
    public override void Frezon_action(bool Is_frezon)
    {
        base.Frezon_action(Is_frezon);
        if (Is_frezon) {
            an.speed = 0;
            stack_shack = false;
            cup_caco_shack = false;
            if (had_caco_Cup) {
                coca_Cup.frezon_Item();
            }
            if (had_coffe_Cup) {
                coffe_Cup.frezon_Item();
            }
        }
        else {
            if (had_caco_Cup) {
                coca_Cup.water_obj.is_frezon = false;
            }
            if (had_coffe_Cup) {
                coffe_Cup.water_obj.is_frezon = false;
            }
            an.speed = 1;
        }
    }

}
