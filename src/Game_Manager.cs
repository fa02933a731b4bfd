/*
 * Runs one timed round. On Start it loads the day, the round length and the equipment from the
 * persistent store, or fixed values in test mode, and starts the other managers. Update then
 * counts game_time down once per second. When time runs out, or game_over is called from
 * elsewhere, it freezes time and input, saves the next day, the coins and any zombie-king clock
 * bonus, and shows an end panel. is_over and is_end keep that save from running twice. Every
 * load_* method resets timeScale and empties the pool when switching scenes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Game_Manager : SigleManger_Mono<Game_Manager>
{
//外部连接物体
    public Text time;
    public Text coin_text;
    public Text end_coin_text;
    public Text end_sum_coin_text;
    public Text end_consumer_text;
    public Text wine_coin_text;
    public Text wine_sum_coin_text;
    public Text wine_day_text;
    public Text day;
    public Animator coin_text_an;
    public Slider vxf_slider;
    public Slider bgm_slider;
//当前局游戏时间，单位秒
    public int game_time;
    /// <summary>
    /// Time.time of the last one-second tick. Time.time stops while timeScale is 0, so the
    /// countdown freezes during pause and after the round ends.
    /// </summary>
    public float last_time;
    public int coin_count;
    public int Consumer_count;
    public Vector3 coin_return_point;
    public Transform coin_text_ui;
    public GameObject pause_panel;
    public GameObject end_panel;
    public GameObject wine_panel;
    public Text fPS_TEXT;

//菜单传回的装备列表
    public List<Equipment_Data> equip_data_list;

//是否处于测试模式
    public bool is_test = false;
    public bool is_inite = false;
    /// <summary>
    /// Both end paths set this. It blocks pause_game and the timer's call to game_over, and it
    /// tells load_game_scene_next that the clock bonus was already saved.
    /// </summary>
    public bool is_end = false;
    /// <summary>
    /// game_over sets this before anything else, so any second call returns at once.
    /// </summary>
    public bool is_over = false;
    public Animator start_an;
    public Animator clock_anim;

    public int cur_day;

    /// <summary>
    /// Unity calls Start after the Awake of objects present at scene load, so the manager Instance
    /// fields used here are already set.
    /// </summary>
    void Start()
    {
        Application.targetFrameRate = 90;
        
        // Test mode skips the store: cur_day and the day label keep their scene values, and the
        // round lasts 600 seconds (10:00).
        if (is_test)
        {
            SigleManger_Mono<Equipment_Manager>.Instance.test_inite();
            SigleManger_Mono<Zombie_Manager>.Instance.inite_zombie_mana();
            SigleManger_Mono<Audio_Manager>.Instance.inite_audio();
            game_time = 600;
        }
        else
        {
            // inite_game_info must run first. It sets cur_day, which is checked below, and
            // game_time, which inite_equip_info replaces with 600 in a zombie-king round.
            inite_game_info();
            inite_equip_info();
            SigleManger_Mono<Zombie_Manager>.Instance.inite_zombie_mana();
            if (cur_day >= 2)
            {
                SigleManger_Mono<Zombie_Manager>.Instance.is_event_zombie = true;
            }
            SigleManger_Mono<Audio_Manager>.Instance.inite_audio();

        }

        start_an.gameObject.SetActive(true);
        start_an.SetTrigger("start");
    }

    //初始化游戏信息，
    public void inite_game_info()
    {
        cur_day = PersistentSingleton<System_ArchiveData_StoreData>.Instance.next_day();
        day.text = cur_day.ToString();
        game_time = PersistentSingleton<System_ArchiveData_StoreData>.Instance.get_game_time();
    }

    //根据游戏信息inite 当前局装备信息
    public void inite_equip_info()
    {
        List<StroeItemData> dataList = PersistentSingleton<System_ArchiveData_StoreData>.Instance.get_item_list();
        equip_data_list = new List<Equipment_Data>();


        //创建装备data队列
        foreach (StroeItemData item in dataList)
        {

            // Store level 0 means not owned, and that item is skipped. The five listed names are
            // raised one level so they always enter. For example, a listed item at level 0 enters
            // at 1 and one at level 2 enters at 3.
            int level = item.itemLevel;
            if (item.name == Equipment_Name.采集机 || item.name == Equipment_Name.灌肠器 || item.name == Equipment_Name.饼铛 || item.name == Equipment_Name.圆饼 || item.name == Equipment_Name.菜板)
            {
                level++;
            }

            if (level != 0)
            {
                equip_data_list.Add(new Equipment_Data(item.name, level));
            }
        }
        // The three slot items are appended at level 1 every round.
        equip_data_list.Add(new Equipment_Data(Equipment_Name.卷心菜槽, 1));
        equip_data_list.Add(new Equipment_Data(Equipment_Name.玉米槽, 1));
        equip_data_list.Add(new Equipment_Data(Equipment_Name.玉米饼槽, 1));

        // In a zombie-king round, these three are added at level 1 only when the list lacks them,
        // and the round is fixed at 600 seconds in place of the stored time.
        if (PersistentSingleton<System_ArchiveData_StoreData>.Instance.is_zombieking == true)
        {
            if (equip_data_list.Find(i => i.Name == Equipment_Name.大蒜) == null)
            {
                equip_data_list.Add(new Equipment_Data(Equipment_Name.大蒜, 1));
            }
            if (equip_data_list.Find(i => i.Name == Equipment_Name.阳光菇烤架) == null)
            {
                equip_data_list.Add(new Equipment_Data(Equipment_Name.阳光菇烤架, 1));
            }
            if (equip_data_list.Find(i => i.Name == Equipment_Name.饮料机) == null)
            {
                equip_data_list.Add(new Equipment_Data(Equipment_Name.饮料机, 1));
            }
            game_time = 600;
        }
            // Equipment_Manager receives the finished list; equip_data_list still refers to it.
            SigleManger_Mono<Equipment_Manager>.Instance.inite_equipte_mana(equip_data_list);
    }

    void Update()
    {
        // Runs at most once per frame, once a second or more has passed. game_time stops at 0, so
        // this block keeps running each second at 0; is_end and game_over's own guard stop the end
        // from repeating.
        if (game_time >= 0 && (Time.time - last_time >= 1) )
        {
            last_time=Time.time;
            if(game_time>0)
            game_time -=1;
            update_time();
            // At 10 seconds or less, the clock animation's flow flag is switched on once.
            if (game_time<=10&&clock_anim.GetBool("flow")==false)
            {
                clock_anim.SetBool("flow", true);
            }
            if (game_time <= 0 && !is_end)
            {
                // A time-out in a zombie-king round passes a clock bonus of 5, which game_over
                // saves through its clock_add branch.
                if (SigleManger_Mono<Zombie_Manager>.Instance.is_zombie_king)
                {
                    game_over(false, 5);
                }
                else
                {
                    game_over(false, 0);
                }
            }
        }
    
    }

    /// <summary>
    /// count is added as given, so a negative value lowers the total. The label gets a trailing $
    /// and the punch animation plays.
    /// </summary>
    public void update_coin( int count)
    {
        coin_count += count;
        coin_text.text = coin_count.ToString()+"$";
        coin_text_an.SetTrigger("punch");
    }

    public void add_consumer()
    {
        Consumer_count += 1;
    }


    public void update_time()
    {
        // Formats as mm:ss with zero padding. For example, 65 gives 1 and 5, shown as 01:05, and
        // 600 shows 10:00.
        int minutes = game_time / 60;
        int seconds = game_time % 60;
        time.text = (minutes<=9?"0":"")+minutes.ToString() + ":" + (seconds<=9?"0":"")+seconds.ToString();
    }

    /// <summary>
    /// Does nothing once the round has ended. The sliders are synced to the current volumes before
    /// time stops.
    /// </summary>
    public void pause_game()
    {
        if(is_end)
        {
            return;
        }
        SigleManger_Mono<Audio_Manager>.Instance.pause_bgm();
        SigleManger_Mono<Input_Manager>.Instance.dont_input = true;
        pause_panel.SetActive(true);
        vxf_slider.value = SigleManger_Mono<Audio_Manager>.Instance.SXF_volum;
        bgm_slider.value = SigleManger_Mono<Audio_Manager>.Instance.BGM_volum;
        Time.timeScale = 0;
    }
    /// <summary>
    /// There is no is_end check here: timeScale 1 and input come back whenever this is called.
    /// </summary>
    public void recover_game()
    {
        SigleManger_Mono<Audio_Manager>.Instance.recover_bgm();
        SigleManger_Mono<Input_Manager>.Instance.dont_input = false;
        pause_panel.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Reached through game_over(true). Coins are added to the store before the total is read back,
    /// so the shown sum includes this round.
    /// </summary>
    public void show_wine_panel()
    {
        is_end = true;
        SigleManger_Mono<Input_Manager>.Instance.dont_input = true;
        Time.timeScale = 0;
        // The next day is read from the day label, which inite_game_info filled with cur_day.
        PersistentSingleton<System_ArchiveData_StoreData>.Instance.set_day(int.Parse(day.text) + 1);
        if (SigleManger_Mono<Zombie_Manager>.Instance.is_zombie_king)
        {
            PersistentSingleton<System_ArchiveData_StoreData>.Instance.add_zombieking_clock(5);
        }
        PersistentSingleton<System_ArchiveData_StoreData>.Instance.SetData_IncreaseCurrentCoin(coin_count);
        SigleManger_Mono<Audio_Manager>.Instance.play_vxf_aduio("boss_wine");
        wine_panel.SetActive(true);
        wine_sum_coin_text.text = PersistentSingleton<System_ArchiveData_StoreData>.Instance.GetData_currentCoins().ToString();
        wine_coin_text.text = coin_count.ToString();
        wine_day_text.text = cur_day.ToString();
    }

    // 结束游戏方法
    public void game_over(bool is_wine=false,int clock_add=0)
    {
        if (is_over)
            return;
        is_over = true;
        SigleManger_Mono<Audio_Manager>.Instance.pause_bgm();
        // A win hands all saving and display to show_wine_panel and returns.
        if (is_wine)
        {
            show_wine_panel();
            return;
        }
        is_end = true;
        SigleManger_Mono<Input_Manager>.Instance.dont_input = true;
        Time.timeScale = 0;
        PersistentSingleton<System_ArchiveData_StoreData>.Instance.set_day(int.Parse(day.text) + 1);
        // A nonzero clock_add is saved as given. Otherwise a zombie-king round gets 5, so each
        // call saves at most one bonus.
        if (clock_add != 0)
        {
            PersistentSingleton<System_ArchiveData_StoreData>.Instance.add_zombieking_clock(clock_add);
        }
        else if (SigleManger_Mono<Zombie_Manager>.Instance.is_zombie_king)
        {
            PersistentSingleton<System_ArchiveData_StoreData>.Instance.add_zombieking_clock(5);
        }
        PersistentSingleton<System_ArchiveData_StoreData>.Instance.SetData_IncreaseCurrentCoin(coin_count);
        if (SigleManger_Mono<Zombie_Manager>.Instance.is_zombie_king)
        {
            SigleManger_Mono<Audio_Manager>.Instance.play_vxf_aduio("time_end");
            SigleManger_Mono<Audio_Manager>.Instance.play_vxf_aduio("defend");
        }
        else {
            SigleManger_Mono<Audio_Manager>.Instance.play_vxf_aduio("wine");
        }
        end_panel.SetActive(true);
        // Read after this round's coins were added above, so the total includes them.
        end_sum_coin_text.text = PersistentSingleton<System_ArchiveData_StoreData>.Instance.GetData_currentCoins().ToString();
        end_coin_text.text = coin_count.ToString();
        end_consumer_text.text = Consumer_count.ToString();
    }

    public void load_game_scene_next()
    {
        // Sets the same day the round end saved; the king clock bonus is added only if the round
        // end has not already saved it.
        PersistentSingleton<System_ArchiveData_StoreData>.Instance.set_day(int.Parse(day.text) + 1);
        if (SigleManger_Mono<Zombie_Manager>.Instance.is_zombie_king && !is_end)
        {
            PersistentSingleton<System_ArchiveData_StoreData>.Instance.add_zombieking_clock(5);
        }
        Time.timeScale = 1;
        SceneManager.LoadScene("game_play");
        // The pool's objects sit under a root in the scene being replaced, so its entries are
        // dropped on every scene switch.
        SigleManger<PoolManager>.instatnce.ClearPool();
    }

    public void load_menu_scene()
    {
        // Pause and both end paths leave timeScale at 0, and this global value would otherwise
        // carry into the next scene.
        Time.timeScale = 1;
        SceneManager.LoadScene("menu_scene");
        SigleManger<PoolManager>.instatnce.ClearPool();
    }
    
    public void load_shop_scene()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Store");
        SigleManger<PoolManager>.instatnce.ClearPool();
    }

    public void load_game_scene()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("game_play");
        SigleManger<PoolManager>.instatnce.ClearPool();
    }
}
