/*
 * Runs customer spawning for the shop. inite_zombie_mana must run first: it sets up counter slots,
 * food needs, spawn weights and both timers. After that, Update places a weighted-random zombie on
 * a free counter slot each time the cooldown passes. Counter_state is the slot table that the
 * spawn methods and return_Zombie all write. When is_event_zombie is set, a second random timer
 * also sends thief or jump zombies, and these come from small reuse queues that grow on demand. In
 * zombie-king mode Update does nothing, and only the king object is shown.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The single shared instance, reached from the zombie classes through
/// SigleManger_Mono&lt;Zombie_Manager&gt;.Instance.
/// </summary>
public class Zombie_Manager : SigleManger_Mono<Zombie_Manager>
{
    // Start is called before the first frame update

    private float Spwan_CD;

    /// <summary>
    /// Time.time of the last regular spawn check whose cooldown had passed; it is reset even when
    /// no slot was free.
    /// </summary>
    public float last_spawn_time;

    /// <summary>
    /// Lowest (x) and highest (y) number of seconds for the event timer picked in
    /// random_spawn_thief_cd.
    /// </summary>
    public Vector2 spawn_rage;

    public float Spawn_thief_CD;

    /// <summary>
    /// Time.time when the event timer last restarted; an event fires once Spawn_thief_CD seconds
    /// have passed since then.
    /// </summary>
    public float last_thief_CD;

    /// <summary>
    /// Fraction taken off the base cooldown: 0.25 turns 10 s into 7.5 s, and at 1 a spawn can
    /// happen every frame.
    /// </summary>
    public float Up_Spawn_CD_Rate;

    /// <summary>
    /// Day after which every unlocked zombie type gets extra weight in inite_zombie_rate.
    /// </summary>
    public int up_rate_day;

    public int up_rate_value;


    public Zombie_Sheet zombie_sheet;

    /// <summary>
    /// Sheet rows unlocked for the current day; Random_zombie draws from their weights.
    /// </summary>
    public List<zombie_data> zombie_list;

    /// <summary>
    /// Number of counter slots: 4 from day 15 on, otherwise 3.
    /// </summary>
    int max_counter_Count;

    /// <summary>
    /// One entry per slot, and each index equals that slot's number. is_emopty true marks the slot
    /// as taken; false marks it as free.
    /// </summary>
    public  List<counter_point> Counter_state;

    public Transform  zero_point;


    /// <summary>
    /// Distance between slots along the x axis, starting from zero_point.
    /// </summary>
    public float Gap;

    /// <summary>
    /// Food types the current equipment can serve; a type added twice is twice as likely in
    /// Get_Random_food.
    /// </summary>
    public List<food_type> need_list;


    /// <summary>
    /// Relative weights; Get_food_Count_rate scales the first need_list.Count + 1 of them into
    /// food_Count_rate so they sum to 100.
    /// </summary>
    public float one_food_rate;
    public float two_food_rate;
    public float three_food_rate;
    public float four_food_rate;
    public List<float> food_Count_rate;

    /// <summary>
    /// Anchor point: flying thieves land 3 units left of it, and the walking thief starts 2 units
    /// left at z -1.
    /// </summary>
    public Vector3 thief_drop_coin;

    /// <summary>
    /// True while a walking thief is out; spawn_Thief_Zombie adds no second one while it is set.
    /// </summary>
    public bool is_thiefing;

    /// <summary>
    /// Set after the first regular spawn, so the "first" sound plays once per instance.
    /// </summary>
    public bool first_zombie;

    public bool is_event_zombie;

    public Zombie_Thief thief_zombie_prefab;
    public GameObject fly_thief_prefab;
    public Basketball basketball_prefab;

    public Zombie_Jump jump_zombie_prefab;

    /// <summary>
    /// Idle reuse queues. Each spawn method tops its queue up to two before dequeuing, so Dequeue
    /// always finds an object, and the return methods put objects back.
    /// </summary>
    public Queue<GameObject> fly_thiefs;

    public Queue<Zombie_Thief> thief_zombies;

    public Queue<Basketball> basketballs;


    public Queue< Zombie_Jump> jump_zombies;

    public bool is_zombie_king;

    public zombie_king King_zombie;

    /// <summary>
    /// When set, a zombie clock of 0 starts king mode instead of advancing the clock.
    /// </summary>
    public bool had_zombie_king_equip;

    public GameObject wine_cup;

    void Start()
    {
      
    }
    /// <summary>
    /// Base cooldown in seconds: 10 plus 2.5 per level, so level 2 gives 15.
    /// </summary>
    public void inite_spawn_cd(int spawn_level)
    {
        Spwan_CD = 10.0f;
        Spwan_CD += spawn_level * 2.5f;
    }

    public void show_wine_cup()
    {
        wine_cup.SetActive(true);
        SigleManger_Mono<Audio_Manager>.Instance.play_vxf_aduio("boss_wine");
    }

    /// <summary>
    /// Update's paths read Counter_state, the queues and the weight lists, so this has to run
    /// before any spawning.
    /// </summary>
    public void inite_zombie_mana()
    {
        int day = PersistentSingleton<System_ArchiveData_StoreData>.Instance.get_day();

        inite_spawn_cd(SigleManger_Mono<Equipment_Manager>.Instance.spwan_zombie_level);
        // Outside test mode, king mode comes from the saved flag, or from the king equipment when
        // the zombie clock reads 0; without the equipment, a clock of 0 is only advanced by 1.
        // Either way, king mode sets game_time to 420.
        if (!SigleManger_Mono<Game_Manager>.Instance.is_test)
        {
            if (PersistentSingleton<System_ArchiveData_StoreData>.Instance.is_zombieking)
            {
                is_zombie_king = true;
                SigleManger_Mono<Game_Manager>.Instance.game_time = 420;
                Debug.Log("zombie_time");
            }
            else if (had_zombie_king_equip)
            {
                if (PersistentSingleton<System_ArchiveData_StoreData>.Instance.get_zombie_clock() == 0)
                {
                    is_zombie_king = true;
                    SigleManger_Mono<Game_Manager>.Instance.game_time = 420;
                }
                else
                {
                    is_zombie_king = false;
                }
            }
            else
            {
                if (PersistentSingleton<System_ArchiveData_StoreData>.Instance.get_zombie_clock() == 0)
                {
                    PersistentSingleton<System_ArchiveData_StoreData>.Instance.add_zombieking_clock(1);
                }
            }
        }
      


        // The slot count has to be set before inite_Counter_state builds the slots.
        max_counter_Count = day >= 15 ? 4  :3;

        // Starting the timer now makes the first regular spawn wait one full cooldown.
        last_spawn_time = Time.time;

        fly_thiefs = new Queue<GameObject>();
        thief_zombies = new Queue<Zombie_Thief>();
        basketballs = new Queue<Basketball>();
        jump_zombies = new Queue<Zombie_Jump>();
        Inite_Need_pool();
        inite_Counter_state();
        inite_zombie_rate(SigleManger_Mono<Game_Manager>.Instance.cur_day);
        // Also starts the event timer from this moment.
        random_spawn_thief_cd();
        if (is_zombie_king)
        {
            Debug.Log("zombieking");
            King_zombie.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only three equipment names map to food types; all other equipment adds nothing. The
    /// order-size weights are refreshed afterwards because they depend on need_list.Count.
    /// </summary>
    public void Inite_Need_pool()
    {
        need_list = new List<food_type>();
        foreach(var item in SigleManger_Mono<Equipment_Manager>.Instance.Test_list)
        {
            switch (item.Name)
            {
                case Equipment_Name.大蒜:
                    need_list.Add(food_type.大蒜);
                    break;

                case Equipment_Name.阳光菇烤架:
                    need_list.Add(food_type.阳光菇);
                    break;

                case Equipment_Name.饮料机:
                    need_list.Add(food_type.饮料);
                    break;

                default:

                    break;
            }
        }

        Get_food_Count_rate();
    }

    /// <summary>
    /// With n needed foods, the first n + 1 weights are scaled to sum to 100 and the rest stay 0.
    /// Example: with one need, one_food_rate 2 and two_food_rate 3 give a factor of 20, so 40 and
    /// 60. With no needs, index 0 is 100; with four or more, no case matches and all four stay 0.
    /// </summary>
    public void Get_food_Count_rate()
    {
        food_Count_rate = new List<float>();
        float sum = 0;

        for(int i = 0; i < 4; i++)
        {
            food_Count_rate.Add(0);
        }

        switch (need_list.Count)
        {
            case 0:

                food_Count_rate[0] = 100;

                break;
            case 1:

                sum = 100.0f / (one_food_rate + two_food_rate);

                food_Count_rate[0] = one_food_rate * sum;
                food_Count_rate[1] = two_food_rate * sum;

                break;

            case 2:

                sum = 100.0f / (one_food_rate + two_food_rate + three_food_rate);

                food_Count_rate[0] = one_food_rate * sum;
                food_Count_rate[1] = two_food_rate * sum;
                food_Count_rate[2] = three_food_rate * sum;

                break;
            case 3:
                sum = 100.0f / (one_food_rate + two_food_rate + three_food_rate + four_food_rate);

                food_Count_rate[0] = one_food_rate * sum;
                food_Count_rate[1] = two_food_rate * sum;
                food_Count_rate[2] = three_food_rate * sum;
                food_Count_rate[3] = four_food_rate * sum;

                break;

        }
    }


    /// <summary>
    /// Uniform pick from need_list; returns food_type.NUll when nothing can be served.
    /// </summary>
    public food_type Get_Random_food()
    {
        if(need_list.Count == 0)
        {
            return food_type.NUll;
        }

        return need_list[Random.Range(0, need_list.Count)];
    }
    
    /// <summary>
    /// All slots start free, numbered from 0 upward.
    /// </summary>
    public  void inite_Counter_state()
    {
        Counter_state = new List<counter_point>();

        for (int i = 0; i < max_counter_Count; i++)
        {
            counter_point point = new counter_point();

            point.number = i;

            point.is_emopty = false;

            Counter_state.Add(point);
        }
    }

    /// <summary>
    /// Keeps the rows whose need_Days is at most day. Past up_rate_day, each kept row gains
    /// up_rate_day² / day of weight: up_rate_day 10 on day 20 adds 5. zombie_data is a class, so
    /// the new list holds the sheet's own rows and the bonus is written into them.
    /// </summary>
    public void inite_zombie_rate(int day)
    {
        zombie_list = new List<zombie_data>(zombie_sheet.zombie_Datas.FindAll( i => { return i.need_Days <= day; }));


        if (day > up_rate_day)
        {
            float sum = (float)up_rate_day / day * up_rate_day;

            foreach (var item in zombie_list)
            {
                item.spawn_rate += sum;
            }
        }
    }

    /// <summary>
    /// Successive calls add up; see Up_Spawn_CD_Rate for the effect on the cooldown.
    /// </summary>
    public void Up_Spawn_Cd(float rate)
    {
        Up_Spawn_CD_Rate += rate;
    }

    /// <summary>
    /// With Gap 1.5, slot 2 sits 3 units right of zero_point; the spawn methods inline the same
    /// formula.
    /// </summary>
    public  Vector3 get_counter_point(int id)
    {

        return zero_point.position + Vector3.right * Gap * id;
    }

    /// <summary>
    /// Returns a random free slot number, or 0 when none is free; 0 is also a valid slot number.
    /// </summary>
    public int  Get_emopty_point()
    {
        int free_count = Counter_state.FindAll(i => { return !i.is_emopty; }).Count;

        if (free_count > 0)
        {
            return Counter_state.FindAll(i => { return !i.is_emopty; })[Random.Range(0, free_count)].number;
        }

        return 0;
    }
    
    /// <summary>
    /// Puts the zombie directly on the slot with no walk-in and marks the slot taken; nothing
    /// happens if Spawn_Manager returns null.
    /// </summary>
    public void spawn_zombie_point(int point_id)
    {
        Zombie_Base newzombie = SigleManger_Mono<Spawn_Manager>.Instance.Spawn_Zombie(Random_zombie());

        if (newzombie != null)
        {
            // Later steps index Counter_state by this number, which equals point_id in lists built
            // by inite_Counter_state.
            int point = Counter_state[point_id].number;

            counter_point coun = new counter_point();
            coun.number = point;
            coun.is_emopty = true;
            Counter_state[point] = coun;

            Vector3 counter_position = zero_point.position + Vector3.right * Gap * point;

            newzombie.transform.position = counter_position;
            newzombie.inite_Zombie(point);
            newzombie.enter_shop();
          
        }
    }

    /// <summary>
    /// Called every frame by Update. Once the scaled cooldown has passed, it restarts the timer. If
    /// a slot is free and Spawn_Manager returns a zombie, it claims a random free slot and walks
    /// the zombie there over 2 s, then calls enter_shop.
    /// </summary>
    public void Spawn_Zombie()
    {
        if (Time.time > last_spawn_time + (Spwan_CD * (1 - Up_Spawn_CD_Rate)))
        {

            // The timer restarts even when the counter is full, so the next attempt waits a whole
            // cooldown.
            last_spawn_time = Time.time;
            //消费者在柜台

            int free_count = Counter_state.FindAll(i => { return !i.is_emopty; }).Count;



            if(free_count > 0)
            {
                Zombie_Base newzombie = SigleManger_Mono<Spawn_Manager>.Instance.Spawn_Zombie(Random_zombie());
                if (newzombie != null)
                {
                    int point = Counter_state.FindAll(i => { return !i.is_emopty; })[Random.Range(0, free_count)].number;
                    counter_point coun = new counter_point();
                    coun.number = point;
                    coun.is_emopty = true;
                    // The slot is marked taken at once, before the walk-in ends, so a later spawn
                    // cannot pick it.
                    Counter_state[point] = coun;

                    Vector3 counter_position = zero_point.position + Vector3.right * Gap * point;

                    // The walk-in starts from the parent's origin.
                    newzombie.transform.localPosition = Vector3.zero;
                    newzombie.inite_Zombie(point);
                    newzombie.transform.DOMove(counter_position, 2.0f).onComplete += () =>
                    {
                        newzombie.enter_shop();

                        
                    };

                    if (!first_zombie)
                    {
                        first_zombie = true;
                        SigleManger_Mono<Audio_Manager>.Instance.play_vxf_aduio("first");
                    }
                }
           
        

            }
        }
    }
    /// <summary>
    /// Moves the zombie to 0.8 above Spawn_Manager.zombiecontain over 3 s, then hands it back to
    /// Spawn_Manager. Its slot in on_number is freed immediately, not when the move ends. Pass
    /// false when an earlier call has already freed that slot.
    /// </summary>
    public void return_Zombie(Zombie_Base zombie , bool Update_Counter = true)
    {
        zombie.transform.DOMove(SigleManger_Mono<Spawn_Manager>.Instance.zombiecontain.position + Vector3.up * 0.8f, 3.0f).onComplete += () =>
        {
            SigleManger_Mono<Spawn_Manager>.Instance.Return_Zombie(zombie);
        };

        if (Update_Counter)
        {
            counter_point counter = new counter_point();
            counter.number = zombie.on_number;
            counter.is_emopty = false;
            Counter_state[zombie.on_number] = counter;
        }

    }

    /// <summary>
    /// Each row gets a band of width spawn_rate × 100 / total, and the bands are laid end to end.
    /// Rates 30 and 10 give a scale of 2.5 and bands 0–75 and 75–100, so a roll of 80 picks the
    /// second row. The roll is an int from 0 to 99 and the bounds are strict, so a roll on a band
    /// edge (0 or 75 here) matches no row and returns the default 普遍.
    /// </summary>
    public zombie_type Random_zombie()
    {
        zombie_type type =  zombie_type.普遍;
        float sum = 0;
        foreach(var item in zombie_list)
        {
            sum += item.spawn_rate;
        }

        float scale = 100.0f / sum;

        float roll = Random.Range(0, 100);
        float band_start = 0;

        for (int i = 0; i < zombie_list.Count; i++)
        {
            band_start += i == 0 ? 0 : zombie_list[i - 1].spawn_rate * scale;
            if (band_start < roll && roll < zombie_list[i].spawn_rate * scale + band_start)
            {
                type = zombie_list[i].zomb_type;
            }
        }

        return type;
    }

    public List<food_type> Get_need_list()
    {
        return new List<food_type>(need_list);
    }

    /// <summary>
    /// Restarts the event timer with a new length drawn from spawn_rage.
    /// </summary>
    public void random_spawn_thief_cd()
    {
        last_thief_CD = Time.time;
        Spawn_thief_CD = Random.Range(spawn_rage.x, spawn_rage.y);
    }

    /// <summary>
    /// Takes a flying thief from the queue and flies it from point to 3 units left of
    /// thief_drop_coin over 2 s. On landing it is re-queued and a walking thief is dropped. This
    /// also restarts the event timer.
    /// </summary>
    public void tank_spawn_thief(Vector3 point)
    {
        random_spawn_thief_cd();

        if(fly_thiefs.Count < 2)
        {
            GameObject newthief = GameObject.Instantiate(fly_thief_prefab);
            newthief.gameObject.SetActive(false);
            fly_thiefs.Enqueue(newthief);

        }

        var   spwan_thief = fly_thiefs.Dequeue();
        spwan_thief.gameObject.SetActive(true);
        spwan_thief.transform.position = point;
        spwan_thief.transform.DOMove(thief_drop_coin + Vector3.left * 3.0f, 2.0f).onComplete += () =>
        {
            spwan_thief.SetActive(false);
            fly_thiefs.Enqueue(spwan_thief);
            // Cleared first, so the walking thief spawns even if another one is already out.
            is_thiefing = false;
            spawn_Thief_Zombie();
        };
    }

    /// <summary>
    /// Only one walking thief at a time: the flag is set here, and cleared by return_thief or by a
    /// flying thief landing.
    /// </summary>
    public void spawn_Thief_Zombie()
    {
        if(is_thiefing)
        {
            return;
        }
        if(thief_zombies.Count < 2)
        {
            Zombie_Thief thief = GameObject.Instantiate(thief_zombie_prefab);
            thief.gameObject.SetActive(false);
            thief_zombies.Enqueue(thief);
        }

        var zomb = thief_zombies.Dequeue();

        zomb.gameObject.SetActive(true);

        zomb.transform.position = thief_drop_coin + Vector3.left * 2.0f + Vector3.forward * -1;

        zomb.inite_thief();

        is_thiefing = true;
    }

    /// <summary>
    /// Deactivates and re-queues the thief, allowing the next one to spawn.
    /// </summary>
    public void return_thief(Zombie_Thief thief)
    {
        thief.gameObject.SetActive(false);
        thief_zombies.Enqueue(thief);
        is_thiefing = false;
    }

    /// <summary>
    /// Uses the same pool pattern for basketballs; inite_basketball runs before the position is
    /// set.
    /// </summary>
    public void Spaw_Baseketball(Vector3 point)
    {
        if(basketballs.Count < 2)
        {
            Basketball ball = GameObject.Instantiate(basketball_prefab);
            ball.gameObject.SetActive(false);
            basketballs.Enqueue(ball);
        }


        var ball_zomb = basketballs.Dequeue();
        ball_zomb.gameObject.SetActive(true);
        ball_zomb.inite_basketball();
        ball_zomb.transform.position = point;

    }

    public void return_basetball(Basketball ball)
    {
        ball.gameObject.SetActive(false);
        basketballs.Enqueue(ball);
    }

    /// <summary>
    /// Spawns a jump zombie at each slot point; names are paired with points by index.
    /// </summary>
    public void Spawn_three_jump()
    {

        var list = SigleManger_Mono<Equipment_Manager>.Instance.random_many_slot_point(out var names);

        for(int i = 0; i < list.Count; i++)
        {

            spawn_jump_zombie(list[i], names[i]);
        }
    }

    /// <summary>
    /// z is forced to -1, the same depth as the walking thief.
    /// </summary>
    public void spawn_jump_zombie(Vector3 point,Equipment_Name slot_name)
    {
        point.z = -1.0f;
        if (jump_zombies.Count < 2)
        {
            Zombie_Jump jump = GameObject.Instantiate(jump_zombie_prefab);
            jump.gameObject.SetActive(false);
            jump_zombies.Enqueue(jump);
        }

        var jump_zomb = jump_zombies.Dequeue();
        jump_zomb.gameObject.SetActive(true);
        jump_zomb.transform.position = point;
        jump_zomb.inite_jump_zombie(slot_name);
    }

    /// <summary>
    /// A single jump zombie at one random equipment slot, using the same steps as
    /// spawn_jump_zombie.
    /// </summary>
    public void Spaw_jump_zombie()
    {
        Vector3 point = SigleManger_Mono<Equipment_Manager>.Instance.random_a_slot_point(out var name);
        point.z = -1.0f;
        if (jump_zombies.Count < 2)
        {
            Zombie_Jump jump = GameObject.Instantiate(jump_zombie_prefab);
            jump.gameObject.SetActive(false);
            jump_zombies.Enqueue(jump);
        }

        var jump_zomb = jump_zombies.Dequeue();
        jump_zomb.gameObject.SetActive(true);
        jump_zomb.transform.position = point;
        jump_zomb.inite_jump_zombie(name);
    }

    public void return_jump_zombie(Zombie_Jump jump)
    {
        jump.gameObject.SetActive(false);
        jump_zombies.Enqueue(jump);
    }

    // Update is called once per frame
    void Update()
    {
        // King mode stops both regular and event spawning.
        if (is_zombie_king)
        {
            return;
        }



        Spawn_Zombie();

        // The event timer below runs only while is_event_zombie is set.
        if (!is_event_zombie)
        {
            
            return;
        }

        // A length of 0 means the timer was never started, so one is picked first.
        if (Spawn_thief_CD == 0.0f)
        {
            random_spawn_thief_cd();
        }

        if (Time.time > last_thief_CD + Spawn_thief_CD)
        {
            // Int roll from 0 to 2, each with a 1/3 chance: 0 gives a jump zombie from day 5 on
            // and a walking thief before that, 1 always gives a jump zombie, and 2 gives nothing.
            switch(Random.Range(0, 3))
            {
                case 0:
                    if (SigleManger_Mono<Game_Manager>.Instance.cur_day >= 5)
                    {
                        Spaw_jump_zombie();
                    }
                    else
                    {
                        spawn_Thief_Zombie();
                    }

                    break;

                case 1:
                    
                        Spaw_jump_zombie();
                    break;

            }
            // Restarted after every roll, including a roll of 2.
            random_spawn_thief_cd();
        }
    }
    /// <summary>
    /// Asks Shawema_Manager to clear the table's shawema and Equipment_Manager to send equipment
    /// items flying.
    /// </summary>
    public void Zombie_Skill_Car()
    {
       
        
        SigleManger_Mono<Shawema_Manager>.Instance.Clear_Table_shawema();
      
        SigleManger_Mono<Equipment_Manager>.Instance.fly_Equip_item();
    }
}
