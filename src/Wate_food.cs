/*
 * Shows one of two cups, chosen by water_type, and animates its fill mask. Inite_Cup picks the cup
 * and resets state with is_fill true, so update_mask does nothing until is_fill is cleared and
 * fill_wate is set. on_Frezon halts both the fill and its sound.
 */
using UnityEngine;

public class Wate_food : MonoBehaviour
{
    public water_type Water_type;
    public bool is_frezon;
    public float fill_time;
    public float cur_time;
    public float water_value;
    public GameObject fill_mask;
    public bool is_fill;
    public bool fill_wate;
    public GameObject coca_water; // 可乐杯
    public GameObject coffe_water; // 咖啡杯
    public SpriteRenderer coca_cup;
    public SpriteRenderer coffe_cup;

    public void Inite_Cup(water_type type)
    {
        if (type == water_type.可乐)
        {
            coca_water.SetActive(true);
            coca_cup.gameObject.SetActive(true);
            coffe_water.SetActive(false);
            coffe_cup.gameObject.SetActive(false);
        }
        else
        {
            coca_water.SetActive(false);
            coca_cup.gameObject.SetActive(false);
            coffe_water.SetActive(true);
            coffe_cup.gameObject.SetActive(true);
        }
        cur_time = 0;
        is_frezon = false;
        is_fill = true;
        fill_wate = false;
        isPlayer_audio = false;
        // At t = 0 the mask sits water_value up; update_mask lowers it to 0 as t reaches 1.
        fill_mask.transform.localPosition = Vector3.up * water_value;
    }
    public Audio_player audio_player;
    public string audio_name;
    private void Update()
    {
        update_mask();
    }

    public bool isPlayer_audio;
    public void update_mask()
    {
        if (is_fill || is_frezon)
            return;
        if (!fill_wate)
            return;
        player_fill_audio();
        // t reaches 1 after fill_time seconds.
        cur_time += Time.deltaTime;
        // Example: with fill_time 2 and water_value 1, after 1 s t is 0.5 and the mask sits 0.5
        // up; at t = 1, is_fill ends the fill.
        float t = Mathf.Clamp01(cur_time / fill_time);
        fill_mask.transform.localPosition = Vector3.up * (water_value * (1 - t));
        if (t == 1)
        {
            is_fill = true;
        }
    }
    public void player_fill_audio()
    {
        // isPlayer_audio makes the sound start once per fill; Inite_Cup and on_Frezon clear it.
        if (!isPlayer_audio)
        {
            isPlayer_audio = true;
            audio_player.playe_audio(audio_name);
        }
    }
    public void on_Frezon()
    {
        is_frezon = true;
        isPlayer_audio = false;
        audio_player.stop_cur_sxf();
    }
}
