/*
 * Drives the character who restocks other equipment. Each restock looks up the target equipment by
 * name through Equipment_Manager. For plants and the yumi board, a helper sprite flies to the
 * target over 0.5 s and calls the target's fill_Itme when it lands. Other targets are filled at
 * once. The "put" animation trigger plays alongside. Equipment level decides the mode: from level
 * 2, manual planting through equipt_Action is turned off and the auto_plant methods take over. At
 * level 3, the coroutine-based auto food fills are enabled too. Trigger callbacks also flag
 * shawemas that overlap the character.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Equipt_Dave : Equipment_Base
{
     /// <summary>
     /// The next four fields are helper sprites reused for the fly-to-target animation. Each one's
     /// activeSelf doubles as a flag that its flight is in progress.
     /// </summary>
     public GameObject wandou;
     public GameObject yumi;
     public GameObject juanxcai;
     public GameObject Yumi_ban;
     /// <summary>
     /// Set from level 2. Blocks manual planting in equipt_Action and enables auto_plant_yumi and
     /// auto_plant_juanxcai.
     /// </summary>
     public bool auto_fill_plan;
     public bool auto_fill_Food;

    public Animator dave_an;


    private void Awake()
    {
        SigleManger<EventManager>.instatnce.AddEvent("put_anim", put_anim);
    }
    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("put_anim", put_anim);
    }

    public override void Inite_equipt(Equipment_Data data)
    {
        base.Inite_equipt(data);
        // Each level threshold speeds zombie spawning by calling Up_Spawn_Cd(0.1f). Level 3 passes
        // both checks, so it calls it twice.
        if (data.Equit_Lv>=2)
        {
            auto_fill_plan = true;
          SigleManger_Mono<Zombie_Manager>.Instance.Up_Spawn_Cd(0.1f);
        }
        if (data.Equit_Lv == 3)
        {
            auto_fill_Food = true;
            SigleManger_Mono<Zombie_Manager>.Instance.Up_Spawn_Cd(0.1f);
        }
    }

    public override void equipt_Action()
    {
        base.equipt_Action();
    }
    public override void equipt_Action(creat_Item item_name)
    {
        base.equipt_Action(item_name);
        // Once auto planting is on, manual requests are ignored entirely, including the animation.
        if (auto_fill_plan)
        {
            return;
        }
        put_anim();
        switch (item_name)
        {
            case creat_Item.豌豆:
                plant_wandou();
                break;
            case creat_Item.玉米:
                plant_yumi();
                break;
            case creat_Item.阳光菇:
                fill_Sumer();
                break;
            case creat_Item.卷心菜:
                plant_juanxcai();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Skips when the slot's plant is still playing or this sprite is already flying, so two
    /// flights never overlap. The slot is filled only after the 0.5 s flight ends.
    /// </summary>
    public void plant_wandou()
    {
        if (SigleManger_Mono<Equipment_Manager>.Instance.Get_Equipment(Equipment_Name.豌豆槽 ,out Equipment_Base euqipbase))
        {
            if ((euqipbase as Equipt_Item_Slot).plan_is_play() || wandou.activeSelf)
            {
                return;
            }
            wandou.SetActive(true);
            wandou.transform.position = transform.position;
            wandou.transform.DOMove((euqipbase as Equipt_Item_Slot).plant_point.position, 0.5f).onComplete += () => {
                wandou.SetActive(false);
                euqipbase.fill_Itme();
            };
        }
    }

    public void plant_yumi()
    {
        if (SigleManger_Mono<Equipment_Manager>.Instance.Get_Equipment(Equipment_Name.玉米槽, out Equipment_Base euqipbase))
        {
            if ((euqipbase as Equipt_Item_Slot).plan_is_play() || yumi.activeSelf)
            {
                return;
            }
           
            yumi.SetActive(true);
            yumi.transform.position = transform.position;
            yumi.transform.DOMove((euqipbase as Equipt_Item_Slot).plant_point.position, 0.5f).onComplete += () => {
                yumi.SetActive(false);
                euqipbase.fill_Itme();
            };
        }
    }
    public void plant_juanxcai()
    {
        if (SigleManger_Mono<Equipment_Manager>.Instance.Get_Equipment(Equipment_Name.卷心菜槽, out Equipment_Base euqipbase))
        {
            if ((euqipbase as Equipt_Item_Slot).plan_is_play() || juanxcai.activeSelf)
            {
                return;
            }
            
            juanxcai.SetActive(true);
            juanxcai.transform.position = transform.position;
            juanxcai.transform.DOMove((euqipbase as Equipt_Item_Slot).plant_point.position, 0.5f).onComplete += () => {
                juanxcai.SetActive(false);
                euqipbase.fill_Itme();
            };
        }
    }

    /// <summary>
    /// The cutting board decides first: if add_Yumi_fill refuses, nothing animates. Otherwise the
    /// sprite starts 5 units right of the board and slides onto it before fill_Itme.
    /// </summary>
    public void fill_Yumi()
    {
        if (SigleManger_Mono<Equipment_Manager>.Instance.Get_Equipment(Equipment_Name.菜板, out Equipment_Base euqipbase))
        {
            if (!(euqipbase as Equip_Cuttable).add_Yumi_fill())
            {
                return;
            }
            put_anim();
            Yumi_ban.SetActive(true);
            Yumi_ban.transform.position = euqipbase.transform.position + Vector3.right * 5;
            Yumi_ban.transform.DOMove(euqipbase.transform.position, 0.5f).onComplete += () =>
            {
                Yumi_ban.SetActive(false);
                euqipbase.fill_Itme();
            };
        }
    }

    /// <summary>
    /// Fills the target right away with no flight, and only if the equipment exists.
    /// </summary>
    public void fill_Sumer()
    {
        if (SigleManger_Mono<Equipment_Manager>.Instance.Get_Equipment(Equipment_Name.阳光菇烤架, out Equipment_Base euqipbase))
        {
            euqipbase.fill_Itme();
            put_anim();
        }
    }
    public void fill_duanshuan()
    {
        if (SigleManger_Mono<Equipment_Manager>.Instance.Get_Equipment(Equipment_Name.大蒜 , out Equipment_Base euqipbase))
        {
            euqipbase.fill_Itme();
            put_anim();
        }
    }

    /// <summary>
    /// The animation fires whenever auto planting is on, even if plant_yumi then returns early
    /// because the slot is busy.
    /// </summary>
    public void auto_plant_yumi()
    {
        if (auto_fill_plan)
        {
            put_anim();
            plant_yumi();
        }
    }
    public void auto_plant_juanxcai()
    {
        if (auto_fill_plan)
        {
          put_anim();
            plant_juanxcai();
        }
    }
    /// <summary>
    /// Unlike the other auto methods, this one has no level check.
    /// </summary>
    public void auto_fill_yumi()
    {
          fill_Yumi();
    }
    /// <summary>
    /// Does nothing below level 3. Otherwise it queues count fills spaced by the coroutine below.
    /// </summary>
    public void auto_fill_Sumer(int count)
    {
        if (auto_fill_Food)
        {
            StartCoroutine(delay_auto_fill(food_type.阳光菇, count));
        }
    }

    public void auto_fill_duanshuan(int count)
    {
        if (auto_fill_Food)
        {
            StartCoroutine(delay_auto_fill(food_type.大蒜, count));
        }
    }
    
    /// <summary>
    /// Performs count fills 0.2 s apart. For example, count 3 fills at 0 s, 0.2 s and 0.4 s, and
    /// the coroutine ends at 0.6 s. Only the branch matching item runs a loop.
    /// </summary>
    public IEnumerator delay_auto_fill(food_type item,int count)
    { 
        if (item==food_type.大蒜)
        {
            for (int i = 0; i < count; i++)
            {
              fill_duanshuan();
              yield return new WaitForSeconds(0.2f);
            }
        }
       if (item==food_type.阳光菇)
        {
            for (int i = 0; i < count; i++)
            {
              fill_Sumer();
              yield return new WaitForSeconds(0.2f);
            }
        }
    }
    public void put_anim() {
        dave_an.SetTrigger("put");
    }


//shawema eat part 
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "shawema_off")
        { 
            if (collision.transform.parent.TryGetComponent<com_shawema>( out com_shawema shawema))
            {
                 shawema.is_dave_rage = true;
            }
           
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        
        if (collision.gameObject.tag == "shawema_off" )
        {
            
            if (collision.transform.parent.TryGetComponent<com_shawema>(out com_shawema shawema))
            {
                shawema.is_dave_rage = false;
            }
        }
    }

    /// <summary>
    /// Gives only feedback, a short shake and the "eat" sound; nothing here changes any count.
    /// </summary>
    public void  eat_shawema()
    {
        transform.DOShakePosition(0.3f, 0.3f);
        audio_player.playe_audio("eat");
    }
}
