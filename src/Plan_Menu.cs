/*
 * Drives a menu panel. Button handlers pass a chosen creat_Item (parsed from a string or given
 * directly), or a fill request, to Dave_equip and fire the animator's "put" trigger. Two event
 * handlers registered in Awake reveal cards in order of arrival: the first card shown sits at
 * start_poimt and the second one gap to the right, tracked through had_dasuang and had_sumer.
 * show_panel toggles the panel through is_show and plays a talk sound only when opening.
 */
using System;
using UnityEngine;
using DG.Tweening;
public class Plan_Menu : MonoBehaviour
{
    public Animator an;
    public Equipt_Dave Dave_equip;
    public GameObject card_dashuan;
    public GameObject card_sumer;
    public Transform panel_root;
    public Vector3 start_poimt;
    public float gap;
    public bool had_dasuang;
    public bool had_sumer;
    public bool is_show;
    /// <summary>
    /// Subscribes for the component's lifetime; OnDestroy removes the same handlers so the event
    /// manager keeps no callback into a destroyed component.
    /// </summary>
    private void Awake()
    {
        SigleManger<EventManager>.instatnce.AddEvent("had_dashuan_equip", had_dashuan_equip);
        SigleManger<EventManager>.instatnce.AddEvent("had_sumer_equip", had_sumer_equip);
    }
    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("had_dashuan_equip", had_dashuan_equip);
        SigleManger<EventManager>.instatnce.RemoveEvent("had_sumer_equip", had_sumer_equip);
    }
    #region 决策点击选项
    public void plan_Btn(String plan)
    {
        // Enum.Parse is case-sensitive here and throws if the string matches no creat_Item name.
        plan_equip_plan((creat_Item)Enum.Parse(typeof(creat_Item), plan));
        an.SetTrigger("put");
    }
    public void plan_equip_plan(creat_Item plan)
    {
        Dave_equip.equipt_Action(plan);
        an.SetTrigger("put");
    }
    public void Yumi_btn()
    {
        Dave_equip.fill_Yumi();
        an.SetTrigger("put");
    }
    public void had_dashuan_equip()
    {
        card_dashuan.SetActive(true);
        // The card goes after the other one if that is already showing; e.g. with start_poimt
        // (0,0,0) and gap 2, the second card lands at (2,0,0).
        if (had_sumer)
        {
            card_dashuan.transform.localPosition = start_poimt + Vector3.right * gap;
        }
        else
        {
            card_dashuan.transform.localPosition = start_poimt;
        }
        had_dasuang = true;
    }
    public void had_sumer_equip()
    {
        card_sumer.SetActive(true);
        if (had_dasuang)
        {
            card_sumer.transform.localPosition = start_poimt + Vector3.right * gap;
        }
        else
        {
            card_sumer.transform.localPosition = start_poimt;
        }
        had_sumer = true;
    }
    #endregion 

    #region 按钮动画
    //菜单按钮出现隐藏
    public void show_panel()
    {
        // Both bools are set on each toggle, so only one of the two animator conditions is true at
        // a time.
        if(is_show)
        {
            an.SetBool("show", false);
            an.SetBool("hide", true);
            is_show = false;
        }
        else
        {
            Dave_equip.audio_player.playe_audio("talk");
            an.SetBool("show", true);
            an.SetBool("hide", false);
            is_show = true;
        }
    }
    public void punch_anim(Transform card)
    {
        Debug.Log("puch");
        // Punches the scale by 0.1 on every axis over 0.1 seconds with one vibration, and the card
        // then returns to its starting scale.
        card.DOPunchScale(Vector3.one * 0.1f, 0.1f, 1, 1f);
    }
    #endregion
}
