/*
 * Per-object effects player that plays clips by name from its own lists through one AudioSource.
 * Before each play, every method except the test one copies Audio_Manager's effects volume when it
 * differs from the cached value, so a settings change reaches it on the next play. The variants
 * play always, only when the source is idle, at a random volume, or pick a random clip from a
 * named group.
 */
using System.Collections.Generic;
using UnityEngine;

public class Audio_player : MonoBehaviour
{
    public List<audio_Item> audio_lists;
    public List<audio_list_item> audio_item_lsits;

    public AudioSource audipsouce;

    /// <summary>
    /// Cached copy of Audio_Manager.SXF_volum; Start sets it to 1, so the first play compares
    /// against 1.
    /// </summary>
    public float voluem;

    public float low_volum;

    public float height_volum;

    private void Start()
    {
        voluem = 1f;
    }

    public void playe_audio_test(string audio)
    {
        // For an unknown name Find returns null and reading auidoclip throws, so the null check
        // only catches an entry with no clip assigned.
        AudioClip aduioclip = audio_lists.Find(i => i.auido_name == audio).auidoclip;
        if (aduioclip != null)
        {

            audipsouce.PlayOneShot(aduioclip);
        }
    }

    public void playe_audio(string audio)
    {
        if (SigleManger_Mono<Audio_Manager>.Instance.SXF_volum != voluem)
        {
            voluem = SigleManger_Mono<Audio_Manager>.Instance.SXF_volum;
            audipsouce.volume = voluem;
        }
        AudioClip aduioclip = audio_lists.Find(i => i.auido_name == audio).auidoclip;
        if (aduioclip != null)
        {
            
            audipsouce.PlayOneShot(aduioclip);
        }
    }

    public void stop_cur_sxf()
    {
        audipsouce.Stop();
    }

    public void playe_audio_solo(string audio)
    {
        if (SigleManger_Mono<Audio_Manager>.Instance.SXF_volum != voluem)
        {
            voluem = SigleManger_Mono<Audio_Manager>.Instance.SXF_volum;
            audipsouce.volume = voluem;
        }
        AudioClip aduioclip = audio_lists.Find(i => i.auido_name == audio).auidoclip;
        // Plays only when the source is idle, so calls made during a clip are dropped.
        if (aduioclip != null && !audipsouce.isPlaying)
        {

            audipsouce.PlayOneShot(aduioclip);
        }
    }

    public void playe_audio_flow_volum(string audio)
    {
        if (SigleManger_Mono<Audio_Manager>.Instance.SXF_volum != voluem)
        {
            voluem = SigleManger_Mono<Audio_Manager>.Instance.SXF_volum;
            audipsouce.volume = voluem;
        }
        AudioClip aduioclip = audio_lists.Find(i => i.auido_name == audio).auidoclip;
        if (aduioclip != null)
        {
            // The range is widened around the cached volume: 1 gives 0.8 to 1 (the top is clamped
            // from 1.1), and 0.5 gives 0.4 to 0.6.
            low_volum = Mathf.Clamp01(voluem - ((voluem > 0.9f) ? 0.2f : 0.1f));
            height_volum = Mathf.Clamp01(voluem + 0.1f);
            // The random volume stays on the source afterwards, because the other methods set
            // volume only when SXF_volum differs from voluem.
            audipsouce.volume = UnityEngine.Random.Range(low_volum, height_volum);

            audipsouce.PlayOneShot(aduioclip);
        }
        
    }

    public void playe_random_audio(string audio)
    {
        if (SigleManger_Mono<Audio_Manager>.Instance.SXF_volum != voluem)
        {
            voluem = SigleManger_Mono<Audio_Manager>.Instance.SXF_volum;
            audipsouce.volume = voluem;
        }
        // An empty group gives count 0 and goes to the else branch, where indexing throws.
        int count = audio_item_lsits.Find(i => i.auido_name == audio).auidoclip_list.Count;
        
        if(count == 1)
        {
            audipsouce.PlayOneShot(audio_item_lsits.Find(i => i.auido_name == audio).auidoclip_list[0]);
        }
        else
        {
            // With int bounds Random.Range leaves out the max, so the index runs from 0 to count -
            // 1.
            audipsouce.PlayOneShot(audio_item_lsits.Find(i => i.auido_name == audio).auidoclip_list[UnityEngine.Random.Range(0, count)]);
        }
    }
}
