/*
 * Drives the zombie king's two phases from Update. In the foot phase it cycles through
 * spawn_zombie, spawn_jump and spawn_car, each gated by stage_CD measured from last_stage_CD. Once
 * Complite_zombie, counted through the Compilite_zombie_order event, reaches Max_Zombie, it
 * switches to the head phase, where shoot_ice and shoot_fire alternate while a patience bar fills.
 * king_head_anim_trigger hands control back through Complite_head_state. on_Run_action marks an
 * animation in progress: the state methods set it, and Back_idle, Change_state and the head's
 * animation events clear it.
 */
using UnityEngine;
using UnityEngine.UI;

public class zombie_king : MonoBehaviour
{
    public Animator foot_anim;

    public Animator Head_anim;

    public king_head_anim_trigger head_control;

    public bool is_inite;

    public bool is_foot_state;

    public bool is_head_state;

    public GameObject foot_part;
    public GameObject head_part;

    public bool foot_spawn_zombie_state;

    //一阶段僵尸生成是否完毕
    public bool complite_stage_zombie;

    public bool foot_spawn_jump_state;

    public bool foot_put_Car_state;

    //动画冲突 用这个屏蔽状态切换
    public bool on_Run_action;

    public zombie_state cur_state;

    public int Max_Zombie;

    //阶段僵尸
    public int stage_zombe;

     /// <summary>
     /// Cur_Zombie counts the zombies placed in this foot phase and Complite_zombie counts the
     /// finished orders. Both are reset in Complite_head_state.
     /// </summary>
     public int Cur_Zombie;
     
    public int Complite_zombie;

    public Transform zombie_hand;

    public int Cur_put_zombie_id;

    //技能冷却 

    public float last_stage_CD;

    /// <summary>
    /// Seconds after last_stage_CD before Update runs the next state.
    /// </summary>
    public float stage_CD;

    /// <summary>
    /// Length of the patience bar, which fills linearly. For example, argue_time 40 gives
    /// fillAmount 0.5 after 20 s of head phase.
    /// </summary>
    public float argue_time;
    public float cur_argue_time;
    public Image pation_slider;
    public Audio_player audio_play;

    public bool exit_btn;

    public void inite_zombie_king()
    {
        // If the king is already in the foot phase it has been started, and returning here keeps
        // the event from being registered twice.
        if (is_foot_state) return;
        SigleManger<EventManager>.instatnce.AddEvent("Compilite_zombie_order", Compilite_zombie_order);
        // is_foot_state is still false here, so Change_state takes its head branch, and the
        // stage_CD it picks is overwritten below.
        Change_state(zombie_state.spawn_zombie);
        stage_CD = 5f;
        change_body_part();
        is_inite = true;
        cur_argue_time = 0f;
        pation_slider.fillAmount = 0f;
    }

   private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("Compilite_zombie_order", Compilite_zombie_order);
    }

    public void Compilite_zombie_order()
    {
        Complite_zombie++;
    }

    public void spwan_zombie_state()
    {
        if (on_Run_action) return;
        on_Run_action = true;
        Debug.Log("zombie_state");
        // The first time Cur_Zombie reaches stage_zombe, a jump round is inserted, and later
        // rounds run until Max_Zombie. Update leaves last_stage_CD alone for this state, so puts
        // repeat as soon as Back_idle clears the flag.
        if (!complite_stage_zombie && Cur_Zombie == stage_zombe)
        {
            complite_stage_zombie = true;
            Change_state(zombie_state.spawn_jump);
        }
        else if (complite_stage_zombie && Cur_Zombie == Max_Zombie)
        {
            Change_state(zombie_state.spawn_jump);
        }
        else
        {
            // The hand moves to a free counter point, and the id is kept for spwan_zombie_trigger
            // to read.
            int cur_empty_id=SigleManger_Mono<Zombie_Manager>.Instance.Get_emopty_point();
            zombie_hand.position = SigleManger_Mono<Zombie_Manager>.Instance.get_counter_point(cur_empty_id);
            Cur_put_zombie_id = cur_empty_id;
            foot_anim.SetTrigger("put_zombie");
            
        }
    }

    public void Spawn_Jump_state()
    {
        if (on_Run_action) return;
        on_Run_action = true;
        foot_anim.SetTrigger("put_jump");
        // The three jumps spawn at once, not on an animation event.
        SigleManger_Mono<Zombie_Manager>.Instance.Spawn_three_jump();
    }

    public void Exit_jump_state()
    {
        Change_state(zombie_state.spawn_car);
    }

    public void Exit_Car_state()
    {
        Change_state(zombie_state.spawn_zombie);
    }

    public void Put_Car_state()
    {
        if (on_Run_action) return;
        on_Run_action = true;
        foot_anim.SetTrigger("put_car");
    }

    public void put_car_trigger()
    {
        SigleManger_Mono<Zombie_Manager>.Instance.Zombie_Skill_Car();
    }

    public void spwan_zombie_trigger()
    {
        SigleManger_Mono<Zombie_Manager>.Instance.spawn_zombie_point(Cur_put_zombie_id);
        // Cur_Zombie rises only here, when a zombie actually spawns.
        Cur_Zombie++;
    }

    public void Back_idle()
    {
        on_Run_action = false;
    }

    //转换座椅 跟部分的状态
    //foot状态逻辑在 update
    public void change_body_part()
    {
        // The exit trigger goes to the animator of the part being left. For the head,
        // complite_exit_state swaps the GameObjects afterwards.
        if (is_foot_state)
        {
            is_foot_state = false;
            is_head_state = true;
            foot_anim.SetTrigger("exit");
        }
        else
        {
            is_foot_state = true;
            is_head_state = false;
            Head_anim.SetTrigger("exit");
        }
    }

    public void Change_state(zombie_state state)
    {
        on_Run_action = false;
        if (is_foot_state)
        {
            // Enough orders are completed, so the king moves to the head with ice first after 5 s,
            // ignoring the requested state.
            if (Complite_zombie >= Max_Zombie)
            {
                change_body_part();
                cur_state = zombie_state.shoot_ice;
                stage_CD = 5;
                return;
            }
            else
            {
                // The cooldown depends on the state being left: 18 s after zombies, 13 s after a
                // jump and 10 s after a car. For example, leaving spawn_car for spawn_zombie sets
                // 10.
                switch (cur_state)
                {
                    case zombie_state.spawn_zombie:
                        stage_CD = 18;
                        break;
                    case zombie_state.spawn_jump:
                        stage_CD = 13;
                        break;
                    case zombie_state.spawn_car:
                        stage_CD = 10;
                        break;
                }
            }
        }

        else
        {
            // Leaving either head skill gives 17 s.
            switch (cur_state)
            {
                case zombie_state.shoot_ice:
                    stage_CD = 17;
                    break;
                case zombie_state.shoot_fire:
                    stage_CD = 17;
                    break;
            }
        }
        cur_state = state;
    }

    public void Complite_head_state(bool is_over = false)
    {
        // Final menu: only a long cooldown and the head exit, while state and counters stay as
        // they are.
        if (is_over)
        {
            stage_CD = 99;
            Head_anim.SetTrigger("exit");
            return;
        }
        // Otherwise everything the foot phase counts is reset, and the king returns to spawning
        // zombies after 7 s.
        reset_pation_slider();
        Complite_zombie = 0;
        Cur_Zombie = 0;
        complite_stage_zombie = false;
        on_Run_action = false;
        change_body_part();
        cur_state = zombie_state.spawn_zombie;
        stage_CD = 7;
    }

    public void shoot_ice_state()
    {
        if (on_Run_action) return;
        Head_anim.SetTrigger("frezon");
        // Ice and fire alternate on each turn. Change_state clears on_Run_action, so it is set
        // after; exit_skill_state clears it when the skill ends.
        Change_state(zombie_state.shoot_fire);
        on_Run_action = true;
    }

    public void shoot_fire_state()
    {
        if (on_Run_action) return;
        Head_anim.SetTrigger("fire");
        Change_state(zombie_state.shoot_ice);
        on_Run_action = true;
    }

    public void reset_pation_slider()
    {
        cur_argue_time = 0f;
        pation_slider.fillAmount = 0f;
    }

    public void frezon_food_item()
    {
        SigleManger_Mono<Equipment_Manager>.Instance.Frezon_Random_equip();
    }

    public void Burst_food_item()
    {
        SigleManger_Mono<Equipment_Manager>.Instance.Fire_all_Item();
    }

    private void Update()
    {
        if(exit_btn) 
        {
            exit_btn = false;
            Head_anim.SetTrigger("exit");
        }
        // The patience bar advances every frame of the head phase, before the is_inite and
        // cooldown checks.
        if(is_head_state)
        {
            if(cur_argue_time < argue_time)
            {
                cur_argue_time += Time.deltaTime;
                pation_slider.fillAmount = cur_argue_time / argue_time;
            }
            else
            {
                // While the bar is full, end_head_state is retried each frame until nothing is
                // playing.
                if(!on_Run_action)head_control.end_head_state();
            }
        }
       
       if(!is_inite) return;
       if (Time.time < last_stage_CD + stage_CD) return;
       // Same switch as in Change_state, checked here so it also happens when the current state
       // never calls Change_state.
       if(is_foot_state && Complite_zombie >= Max_Zombie)
        {
           on_Run_action = false;
           change_body_part();
           cur_state = zombie_state.shoot_ice;
           stage_CD = 5;
           return;
        }
        switch (cur_state)
        {
            case zombie_state.spawn_zombie:
                spwan_zombie_state();
                break;
            case zombie_state.spawn_jump:
                // Every state but spawn_zombie restarts the cooldown here, even when the state
                // method returns early because on_Run_action is set, so a busy animation keeps
                // pushing the next attempt back by stage_CD.
                last_stage_CD = Time.time;
                Spawn_Jump_state();
                break;
            case zombie_state.spawn_car:
                last_stage_CD = Time.time;
                Put_Car_state();
                break;
            case zombie_state.shoot_ice:
                last_stage_CD = Time.time;
                shoot_ice_state();
                break;
            case zombie_state.shoot_fire:
                last_stage_CD = Time.time;
                shoot_fire_state();
                break;
        }
    }
}
