/*
 * Controls an item on the assembly table. init_Shawema resets its fill dictionary and marks it
 * ready, and add_fill_anim fades in the layers for each fill only once. Add_Shashi records the
 * sauce and shows it after a delay. Complte_Shaweima asks Shawema_Manager to stack the item,
 * returning it to the pool on success or shaking it back to its start point on failure. Update
 * counts down wait_fill_time, which blocks stacking and shows tip while fill bullets are in
 * flight.
 */
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Unity.Profiling;
public class shawema : MonoBehaviour  //每个函饼身上的挂载的脚本
{
    /// <summary>
    /// Keys are the fills already shown; the dictionary is kept across pool uses and cleared in
    /// init_Shawema.
    /// </summary>
    public Dictionary<creat_Item, bool> Complite_Items;
    public bool add_Item_Part;  // 是否可以添加物品
    public bool add_Shasi_Part;  // 是否可以添加辣椒酱
    public bool add_Complite_Part;
    public bool IS_inite;   //是否初始化完成
    public bool is_add_fill;  //是否正在添加饼底
    public GameObject fill_Part;  //饼底有辣椒酱
    public List<SpriteRenderer> wandous;  //豌豆图层显示
    public List<SpriteRenderer> juanxcais;  //卷心菜图层显示
    public List<SpriteRenderer> Yumis;    //玉米饼图层
    public SpriteRenderer yumis;  //玉米图层

    public GameObject lajiao_shas;  //下辣椒酱的图层
    public GameObject tip;   
    public Animator fire_anim; //下辣椒酱的烟雾的动画组件
    public Audio_player audio_play; //函饼身上的声音播放器
    public Vector3 orignal_point;  //函饼的原始点
    public float wait_fill_time;

    public void clear_Last_infp() //清除函饼信息的方法
    {
        // fill_Part is shown again because Complte_Shaweima hides it before pooling.
        fill_Part.SetActive(true);
        foreach (var item in wandous) //将所有图层擦除
        {
            // A zero-length fade hides each layer at once.
            item.DOFade(0, 0);
        }

        foreach (var item in juanxcais)
        {
            item.DOFade(0, 0);
        }

        foreach (var item in Yumis)
        {
            item.DOFade(0, 0);
        }
        yumis.DOFade(0, 0);
        lajiao_shas.SetActive(false);
        is_add_fill = false;
        tip.SetActive(false);
        // Restores the tag that Complte_Shaweima changed to "shawema_off".
        gameObject.tag = "shawema";

    }
    public void init_Shawema()  //从对象池拿出来的初始化方法
    {
        if (Complite_Items == null)
        {
            Complite_Items = new Dictionary<creat_Item, bool>();
        }
        else
        {
            Complite_Items.Clear();
        }
        orignal_point = transform.position; //记录诞生点
        audio_play.playe_audio("放置"); //生成声音
        wait_fill_time = 0;
        IS_inite = true;
        add_Item_Part = true;
    }
    public void add_fill_anim(creat_Item item) //给函饼添加饼底的方法
    {
        // Items without a case are ignored.
        switch (item) 
        {
            case creat_Item.豌豆: //如果传回为豌豆
                add_wandou_anim(); //触发添加豌豆方法
                break;
            case creat_Item.卷心菜:  //如果传回为卷心菜
                add_juanxicai();
                break;
            case creat_Item.玉米:
                add_yumi();
                break;
            case creat_Item.玉米饼:
                add_yumibing();
                break;
            default:
                break;
        }
    }
    public void add_wandou_anim()  //添加豌豆的方法
    {
        // This guard makes the second bullet of each fill harmless.
        if (Complite_Items.ContainsKey(creat_Item.豌豆)) //如果函饼已经添加了豌豆
        {
            return;
        }
        Complite_Items.Add(creat_Item.豌豆, true);  //函饼新增豌豆
        audio_play.playe_audio("add"); //选择添加豌豆声音
        // The three layers appear one after another, 0.1 s each.
        wandous[0].DOFade(1, 0.1f).onComplete += () =>  //将图层显示出来
        {
            wandous[1].DOFade(1, 0.1f).onComplete += () =>
            {
                wandous[2].DOFade(1, 0.1f);
            };
        };
    }
    public void add_juanxicai() //相同
    {
        if (Complite_Items.ContainsKey(creat_Item.卷心菜))
        {
            return;
        }
        Complite_Items.Add(creat_Item.卷心菜, true);
        audio_play.playe_audio("add");
        juanxcais[0].DOFade(1, 0.1f).onComplete += () =>
        {
            juanxcais[1].DOFade(1, 0.1f);
        };
    }
    public void add_yumi()  // 相同
    {
        if (Complite_Items.ContainsKey(creat_Item.玉米))
        {
            return;
        }
        Complite_Items.Add(creat_Item.玉米, true);
        audio_play.playe_audio("黄油");
        yumis.DOFade(1, 0.1f);
    }
    public void add_yumibing()  //相同
    {
        if (Complite_Items.ContainsKey(creat_Item.玉米饼))
        {
            return;
        }
        Complite_Items.Add(creat_Item.玉米饼, true);
        audio_play.playe_audio("add");
        Yumis[0].DOFade(1, 0.1f).onComplete += () =>
        {
            Yumis[1].DOFade(1, 0.1f);

        };
    }
    public bool check_Shashi(creat_Item shas)  // 是否是辣椒酱的方法
    {
        // Only add_Shasi_Part is checked; the argument is not used.
        if (!add_Shasi_Part)
        {
            return false;
        }
        return true;
    }
    public bool Add_Shashi(creat_Item shas)  // 添加辣椒酱的方法
    {
        if (Complite_Items.ContainsKey(creat_Item.番茄酱)) //如果函饼已经添加番茄酱不能重复添加
        {
            return false;
        }
        StartCoroutine(delay_shash());//开始添加辣椒酱
        // The key and flag change immediately while the visuals wait 0.5 s, so a second call is
        // refused even before the sauce shows.
        Complite_Items.Add(creat_Item.番茄酱, true);//添加番茄酱成功
        add_Shasi_Part = false;
        return true;
    }
    public IEnumerator delay_shash() //添加辣椒酱过程中的协程方法
    {
        yield return new WaitForSeconds(0.5f);
        fire_anim.SetTrigger("fire");//火花飞出的运动
        audio_play.playe_audio("辣椒"); //辣椒酱添加的声音
        lajiao_shas.SetActive(true);  //显示辣椒酱在饼底上以动画的形式显示出来
    }
    public void Complte_Shaweima()  //函饼检测是否能添加进烤架的方法
    {
        // is_add_fill stays true while wait_fill_time is positive, so stacking waits for the fill
        // bullets.
        if (!IS_inite || is_add_fill) //如果初始化失败或者正在添加饼底
        {
            return;
        }
        if (!SigleManger_Mono<Shawema_Manager>.Instance.stack_Complite_Shawema())//如果后厨中检测不能进入烤架
        {
            transform.position = orignal_point;
           transform.DOShakePosition(0.3f, 0.1f);  //晃动去提醒玩家烤架满了 然后返回生成点
            return;
        }
        audio_play.playe_audio("complite"); //音效为烤饼
        this.gameObject.tag = "shawema_off"; //把函饼的标签改变为关闭，使保证其在被后厨触发添加时叠加的函饼不会被占位
        fill_Part.SetActive(false);//关闭饼底状态，当前函饼实体还在生成点等到下一帧才会返回池子，但是饼底状态关闭后，函饼能被触发添加的状态会被关闭下一帧也保证了函饼不会被重复添加
        return_pool(); //返回池子，进入待机状态
    }
    void Update()  //检测是否完成饼底并检查是否能被添加
    {
        // The timer keeps falling below zero; a positive value set by shoot_fill shows tip until
        // it runs out.
        wait_fill_time -= Time.deltaTime;
        is_add_fill = wait_fill_time > 0;
        tip.SetActive(is_add_fill);
    }
    public void return_pool()  //返回池子
    {
        IS_inite = false;
        SigleManger_Mono<Spawn_Manager>.Instance.Retun_Shawema(this);
    }

    public void Item_fly()  //函饼被扔飞的情况
    {
        // IS_inite is cleared at once, so add_Fill_Item rejects the item during the jump.
        IS_inite = false;
        // The int Random.Range gives an offset of -1, 0 or 1.
        Vector3 drop_point = transform.position + Vector3.down * 5 + Vector3.right * Random.Range(-1, 2); //计算掉落点
        transform.DOJump(drop_point, Random.Range(3f, 5f), 1, 1).onComplete += () =>
        {
            return_pool(); //跳动结束后回到对象池
        };
    }
}
