/*
 * Manages a one-time reward panel whose claimed state is saved through
 * System_ArchiveData_StoreData. trigger_sanlian re-reads the saved flag. If the reward was already
 * claimed or an animation is playing, it only shows the already-claimed text; otherwise it starts
 * the animation, saves the flag, adds 300 coins and raises update_info. is_play blocks hide_panel
 * until complite_anim clears it at the end of the animation.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class sanlian_panel : MonoBehaviour
{
    public Animator an;
    public bool is_play;
    public bool complite_sanlian;
    public GameObject complite_sanlian_text;
    public GameObject had_sanlian_text;
    public GameObject parent;
    public GameObject mask;
    private void OnEnable()
    {
        // The flag is re-read on every enable, so the claimed text matches the saved data each
        // time the panel opens.
        complite_sanlian = System_ArchiveData_StoreData.Instance.get_sanlian();
        had_sanlian_text.SetActive(complite_sanlian);
    }
    public void trigger_sanlian()
    {
        complite_sanlian = System_ArchiveData_StoreData.Instance.get_sanlian();
        if (is_play || complite_sanlian)
        {
            had_sanlian_text.SetActive(true);
            complite_sanlian_text.SetActive(false);
        }
        else
        {
            is_play = true;
            complite_sanlian_text.SetActive(true);
            an.SetTrigger("isclick");
            // The flag is saved before the coins are added, so the later check in complite_anim
            // finds it true.
            System_ArchiveData_StoreData.Instance.set_sanlian(true);
            System_ArchiveData_StoreData.Instance.SetData_IncreaseCurrentCoin(300);
            SigleManger<EventManager>.instatnce.InvokEvent("update_info");
        }
    }
    /// <summary>
    /// Called at the end of the animation; it pays only if the saved flag is still false, so a
    /// claim that trigger_sanlian already paid is not paid again.
    /// </summary>
    public void complite_anim()
    {
        is_play = false;
        complite_sanlian = System_ArchiveData_StoreData.Instance.get_sanlian();
        if (!complite_sanlian)
        {
            complite_sanlian_text.SetActive(true);
            System_ArchiveData_StoreData.Instance.set_sanlian(true);
            System_ArchiveData_StoreData.Instance.SetData_IncreaseCurrentCoin(300);
            SigleManger<EventManager>.instatnce.InvokEvent("update_info");
        }
    }
    public void hide_panel()
    {
        // While the animation plays the panel cannot be closed; complite_anim resets is_play.
        if(is_play)
        {
            return;
        }
        complite_sanlian_text.SetActive(false);
        mask.SetActive(false);
        parent.SetActive(false);
    }

}
