/*
 * Scene audio controller with one source for music and one for effects, finding clips by name in
 * audio_items. inite_audio reads both volumes from the persistent store and applies them. It then
 * starts the music: the menu or shop track once when there is no Zombie_Manager, otherwise a
 * looping normal or zombie-king track. Start calls it only when is_shop_scene is set; in other
 * scenes something else has to call it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Audio_Manager : SigleManger_Mono<Audio_Manager>
{

    public AudioSource Vxf_audio;
    public AudioSource Bgm_aduio;

    public bool is_pause;

    public float BGM_volum;
    public float SXF_volum;

    public List<audio_Item> audio_items;

    public bool is_shop_scene;
    public bool is_menu_scene;
    // Start is called before the first frame update
    void Start()
    {
        if (is_shop_scene)
        {
             inite_audio();
        }
    }

    public void inite_audio()
    {
        BGM_volum = PersistentSingleton<System_ArchiveData_StoreData>.Instance.Get_bgm_volum();
        SXF_volum = PersistentSingleton<System_ArchiveData_StoreData>.Instance.Get_Vxf_volum();

        // Going through the setters also writes the same values back to the store.
        change_BGM_Volum(BGM_volum);
        change_SXF_Volum(SXF_volum);

        if (SigleManger_Mono<Zombie_Manager>.Instance == null)
        {
            if (is_menu_scene)
            {
                // If no entry has this name, Find returns null and reading auidoclip throws.
                Bgm_aduio.PlayOneShot(audio_items.Find(i => i.auido_name == "bgm").auidoclip);
            }
            else
            {
                Bgm_aduio.PlayOneShot(audio_items.Find(i => i.auido_name == "商店Bgm").auidoclip);
            }
            
        }
        else
        {
            play_Bgm(SigleManger_Mono<Zombie_Manager>.Instance.is_zombie_king);
        }
    }

    public void recover_bgm()
    {
        // is_pause makes pause and resume one-shot, so calling either twice in a row does nothing
        // the second time.
        if (is_pause == false) return;

        Debug.Log("pasue");
        is_pause=false;
        Bgm_aduio.UnPause();
    }

    public void pause_bgm()
    {
        if (is_pause == true) return;
        Debug.Log("play");
        is_pause = true;
        Bgm_aduio.Pause();
    }

    public void player_other_audio(string name)
    {
        // This method has no null check, so an unknown name throws.
        Vxf_audio.PlayOneShot(audio_items.Find(i => i.auido_name == name).auidoclip);
    }

    public void change_BGM_Volum(float value)
    {
        BGM_volum = value;
        Bgm_aduio.volume = value;
        PersistentSingleton<System_ArchiveData_StoreData>.Instance.set_bgm_volum(value);
    }

    public void change_SXF_Volum(float value)
    {
        SXF_volum = value;
        Vxf_audio.volume= value;
        PersistentSingleton<System_ArchiveData_StoreData>.Instance.set_Vxf_volum(value);
    }

    public void play_solo_vxf_audio(string auido_name)
    {
        audio_Item item = audio_items.Find(i => i.auido_name == auido_name);
        // Skips the request while the effects source is playing anything, so rapid calls don't
        // stack.
        if(item != null && !Vxf_audio.isPlaying)
        {
            Vxf_audio.PlayOneShot(item.auidoclip);
        }
    }

    public void play_vxf_aduio(string auido_name)
    {
        audio_Item item = audio_items.Find(i => i.auido_name == auido_name);
        if(item != null)
        {
            Vxf_audio.PlayOneShot(item.auidoclip);
        }
    }


    public void play_Bgm(bool is_zombie_king)
    {
        audio_Item item;
        if (!is_zombie_king) {

            item = audio_items.Find(i => i.auido_name == "正常Bgm");
        }
        else
        {
            item = audio_items.Find(i => i.auido_name == "僵王Bgm");
        }
        // Falls back to the shop track when the requested track is missing; if that is missing
        // too, item stays null and the next line throws.
        if(item == null) item = audio_items.Find(i => i.auido_name == "商店Bgm");
        // Each call starts another coroutine; nothing here stops one that is already running.
        StartCoroutine(loop_play_audio(item.auidoclip));
    }

    public IEnumerator loop_play_audio(AudioClip clip)
    {
        float audio_time = clip.length;

        while (true)
        {
            Bgm_aduio.PlayOneShot(clip);
            // Waits exactly the clip's length before replaying it, so a 90 s clip starts again
            // every 90 s. The wait runs on scaled game time whatever Bgm_aduio's pause state is.
            yield return new WaitForSeconds(audio_time);
        }
    }

}

/// <summary>
/// Inspector pair of a clip and the name used to find it.
/// </summary>
[System.Serializable]
public class audio_Item
{
    public AudioClip auidoclip;
    public string auido_name;
}

/// <summary>
/// Several clips under one name; Audio_player picks one at random.
/// </summary>
[System.Serializable]
public class audio_list_item
{

    public List<AudioClip> auidoclip_list;
    public string auido_name;
}
