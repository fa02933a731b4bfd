/*
 * Drives the main menu. It shows the new-game or continue button plus the day, play time and coins
 * from the persistent save store, refreshes them on the update_info event, loads scenes, and
 * passes volume slider values to Audio_Manager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class menu_control : MonoBehaviour
{
    public bool isnewgame;
    public GameObject newgame_btn;
    public GameObject continue_btn;
    public Text day_text;
    public Text time_text;
    public Text coin_text;
    public Slider bgm_slider;
    public Slider sxf_slider;

    public RectTransform title_rect;
    void Start()
    {
        // With this subscription, any raise of update_info refreshes the menu; OnDestroy removes
        // it so a destroyed menu is not called.
        SigleManger<EventManager>.instatnce.AddEvent("update_info", update_info);

        update_info();

        adjust_titile_size();
    }

    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("update_info", update_info);
    }

    public void update_info()
    {
        isnewgame = PersistentSingleton<System_ArchiveData_StoreData>.Instance.get_newgame();  //读条判断是否是新游戏
        if (isnewgame) //如果是新游戏有新游戏下屏幕 否则相反
        {
            newgame_btn.SetActive(true);
            continue_btn.SetActive(false);
        }
        else
        {
            newgame_btn.SetActive(false);
            continue_btn.SetActive(true);
        }

        int seconds = PersistentSingleton<System_ArchiveData_StoreData>.Instance.get_game_time(); //获取当前游戏时间
        // For example, 125 seconds gives m 2 and s 5, shown as "02:05"; 100 minutes or more shows
        // all digits unpadded.
        int m = seconds / 60; //转换格式mm:ss
        int s = seconds % 60;
        time_text.text = (m <= 9 ? "0" : "") + m.ToString() + ":" + (s <= 9 ? "0" : "") + s.ToString();

        day_text.text = PersistentSingleton<System_ArchiveData_StoreData>.Instance.get_day().ToString();  //记录当前锤子天

        coin_text.text = PersistentSingleton<System_ArchiveData_StoreData>.Instance.GetData_currentCoins().ToString();  //获取当前金币


    }

    public void load_scene_store()  //转换场景到商店
    {
        SceneManager.LoadScene("Store");
    }

    public void load_scene_normal() //转换场景到游戏平常关
    {
        if (isnewgame)
        {
            // The new-game flag is cleared in the store before the scene loads, so the next menu
            // shows continue.
            PersistentSingleton<System_ArchiveData_StoreData>.Instance.set_isnewgame(false);  //判断是否是新游戏和d
        }
        SceneManager.LoadScene("game_play");
    }

    public void load_scene_zombieking()  //转换到僵尸关
    {
        // The zombie-king level uses the same scene and is chosen through this flag on the
        // persistent store.
        PersistentSingleton<System_ArchiveData_StoreData>.Instance.is_zombieking = true;
        SceneManager.LoadScene("game_play");
    }
    public void clear_archivedata()  //通过测试模式清除数据
    {
        PersistentSingleton<System_ArchiveData_StoreData>.Instance.clear_data();
        update_info();
    }

    public void updeta_audio_slider()  //更新音乐音效下滑条的值
    {
        // Copies stored volumes into the sliders; save_bgm_value and save_sfx_value send slider
        // values the other way.
        bgm_slider.value = PersistentSingleton<System_ArchiveData_StoreData>.Instance.Get_bgm_volum();
        sxf_slider.value = PersistentSingleton<System_ArchiveData_StoreData>.Instance.Get_Vxf_volum();
    }
    public void save_bgm_value()
    {
        SigleManger_Mono<Audio_Manager>.Instance.change_BGM_Volum(bgm_slider.value);
    }
    public void save_sfx_value()
    {
        SigleManger_Mono<Audio_Manager>.Instance.change_SXF_Volum(sxf_slider.value);
    }

    public void exit_game() //退出游戏
    {
        Application.Quit();
    }

    public void adjust_titile_size()
    {
        Debug.Log("dd");
        title_rect.rect.Set(0, 0, 10, 10);
    }
}
