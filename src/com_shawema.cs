/*
 * Holds one finished item while it is dragged, sold, cooked and discarded. start_anim sets it up
 * from the fill list, and inite_comd_shawema enables dragging at its slot. Drag_Moth and
 * Up_Trigger then decide on release whether a buyer under it takes it, the dave equipment eats it,
 * it moves to a free complite_list slot, or it flies back to orignle. While enter_hit_state has
 * set is_hit, Update advances Cur_Hit_Time and swaps sprites and mask fill as it passes the cooked
 * and burnt thresholds; Exit_Hit_state leaves the cook slot through the remove_shawema_slot event.
 * Freezing pauses both dragging and cooking until Unfrezon_shawema.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
[System.Serializable]
public class com_shawema : MonoBehaviour
{
    public List<creat_Item> added_item; // 已经添加的物品列表
    public SpriteRenderer model; // 模型
    public bool is_move;  // 是否在移动中
    public bool is_drag;  // 是否被拖动中
    public bool is_Cook_rage;  // 是否被厨师灭火
    public bool is_dave_rage;              //是否被Dave吃掉
    public bool is_emoty; // 是否为空
    public Vector3 orignle;  // 原始位置
    public int cook_id;   // 装入的烤架id
    public bool is_inite; // 是否初始化完成
    public input_contol inpute; // 工具类
    public float Hit_Time;  // 烤制时间
    /// <summary>
    /// Grows by deltaTime / Hit_Time each frame; the item is cooked at Hit_Time and burnt at twice
    /// Hit_Time.
    /// </summary>
    public float Cur_Hit_Time;  //当前时间
    public bool is_hit;  //是否在烤制中
    public bool is_burnt; //是否烤熟过度
    public bool hit_state; //烤熟状态
    public bool is_frezon;  //是否被冰墩冷冻

    // 两种烤制状态和煳了的状态
    public Sprite nor_sprite_emoty;
    public Sprite hit_sprite_emoty;
    public Sprite burst_sprite_emoty;
    public Sprite nor_sprite_fill;
    public Sprite hit_sprite_fill;
    public Sprite burst_sprite_fill;

    public SpriteRevealController sprit_controll; //烤焦用的遮罩
    float hit_value;  //上一帧的烤除值
    float burnt_value; //上一帧的烤焦值
    Vector2 hit_mask_orignl; //原始遮挡值
    Vector2 burnt_mask_orignl; //原始遮挡值
    public Food_Info food_info;  //函饼属性类
    public Audio_player auido_play;  //声音播放器
    public com_shawema()
    {

    }
    public com_shawema(com_shawema data)
    {
        added_item = new List<creat_Item>(data.added_item);
        model = data.model;
        is_move = data.is_move;
        orignle = data.orignle;
    }
    public void stop_drag() //停止拖动
    {
        inpute.on_Drag = false; // 是否被允许拖动
        inpute.Can_Drag = false;// 鼠标与物体是否有延后性
    }
    public void start_drag()
    {
        //如果被冰墩冰冻 禁止拖动
        if (is_frezon)
        {
            return;
        }
        // Only Can_Drag is restored; on_Drag stays as stop_drag left it.
        inpute.Can_Drag = true; 
    }

    //生成时的初始化
    public void start_anim(List<creat_Item> item_sheet)
    {
        // Dragging stays off until inite_comd_shawema runs at the end of the move to a slot.
        stop_drag();
        // 把生成的道具备份一份
        added_item = new List<creat_Item>(item_sheet);
        if (added_item == null)
        {
            Debug.Log("add");
        }
        // food info 类的初始化 , 判断有没有加辣椒酱和 是否有
        food_info.set_dont_fill(item_sheet);
        // For example, one fill gives the empty sprite set and two or more give the filled set;
        // update_mask_sprite uses is_emoty to choose between them.
        if (added_item.Count < 2)
        {
            model.sprite = nor_sprite_emoty;
            is_emoty = true;
        }
        else
        {
            model.sprite = nor_sprite_fill;
            is_emoty = false;
        }
        // Case 1 sets the normal base sprite and puts the cooked sprite on the reveal mask, ready
        // for update_hit_mask.
        update_mask_sprite(1);
    }
    public void inite_comd_shawema()  // 烤架上的初始化，允许拖动
    {
        is_inite = true;
        // Here orignle becomes the slot position that later returns fly back to.
        orignle = transform.position;
        start_drag();
        is_drag = false; 
        is_hit = false;
        is_burnt = false;
        hit_state = false;
        Cur_Hit_Time = 0;
    }

    //开始移动方法(物体跟随鼠标)
    public void Drag_Moth(Vector3 follow_point)
    {
        if (is_frezon)
        {
            return;
        }
        if (is_burnt) //如果烤焦后
        {
            auido_play.playe_audio("drop"); //播放往外掉的声音
            // The target is jittered by up to 0.5 sideways and placed 3 units below.
            Vector3 burnt_point = new Vector3(transform.position.x + Random.Range(-0.5f, 0.5f), transform.position.y - 3); //计算出扔掉的目标点
            is_drag = false; //禁止被拖动
            stop_drag();//停止拖动
            if (!is_drag)  //订阅烤焦信号给后厨
            {
                SigleManger<EventManager>.instatnce.InvokEvent<bool>("update_burst_shawema", false); // 烤焦状态设置为假
            }
            transform.DOJump(burnt_point, 3, 1, 1).onComplete += () =>
             {
                 SigleManger_Mono<Spawn_Manager>.Instance.Retun_comd_Shawema(this); //把这个函饼返回池子

             };
            // The slot is freed right away, before the 1 s jump ends.
            SigleManger<EventManager>.instatnce.InvokEvent<int>("remove_shawema_slot", cook_id); //订阅离开烤架的状态
            return;

        }
        if (is_hit) //如果被烤
        {
            // is_drag is still false only on the first drag frame, so the event fires once per
            // drag of a cooked item.
            if (!is_drag && hit_state) //刚开始拖动已烤熟的函饼
            {
                SigleManger<EventManager>.instatnce.InvokEvent<bool>("update_burst_shawema", false);
            }
            // While the item is in the cook slot, every drag frame highlights the first free list
            // slot.
            SigleManger_Mono<Shawema_Manager>.Instance.show_can_put_shader();

        }
        is_drag = true; //设置为可以被拖动
        transform.position = follow_point;// 函饼位置跟随鼠标
    }


    //释放方法触发事件
    public void Up_Trigger()
    {
        if (!is_drag)
        {
            return;
        }
        is_drag = false;  //设置为不能被拖动

        // Buyers are found within radius 0.3 on the zombie layer.
        Collider2D[] collider = Physics2D.OverlapCircleAll(transform.position, 0.3f, LayerMask.GetMask("zombie")); 

        if (!SigleManger_Mono<Zombie_Manager>.Instance.is_zombie_king)  //判断是否为僵尸关
        {
            foreach (var item in collider)  //遍历碰撞体数组
            {
                if (item.TryGetComponent<Zombie_Base>(out Zombie_Base zombie))  //判断是否能拿到Zombie_Base组件
                {
                    if (food_info.sell_shawema(zombie))//触发zombie_base组件中的sell_shawema方法
                    {

                        SigleManger_Mono<Shawema_Manager>.Instance.Return_Shawema_sell(this); //返回池子
                        return;

                    }

                }

            }
        }
        //僵尸关
        else
        {
            foreach (var item in collider)  //遍历碰撞体数组
            {
                // For each collider a king_head_anim_trigger is tried before a Zombie_Base.
                if (item.TryGetComponent<king_head_anim_trigger>(out king_head_anim_trigger king))  //判断是否能拿到king_head_anim_trigger组件
                {
                    //触发king_head_anim_trigger组件中的sell_shawema方法
                    if (food_info.sell_shawema(king)) 
                    {
                        //返回池子
                        SigleManger_Mono<Shawema_Manager>.Instance.Return_Shawema_sell(this);
                        return;

                    }

                }
                if (item.TryGetComponent<Zombie_Base>(out Zombie_Base zombie))  //判断是否能拿到Zombie_Base组件
                {
                    //触发zombie_base组件中的sell_shawema方法
                    if (food_info.sell_shawema(zombie))
                    {
                        //返回池子
                        SigleManger_Mono<Shawema_Manager>.Instance.Return_Shawema_sell(this);
                        return;

                    }

                }
            }
        }
        // Checked only after no buyer accepted the item.
        if (is_dave_rage) //如果触发戴夫事件
        {
            SigleManger_Mono<Shawema_Manager>.Instance.Return_Shawema_sell(this); //返回池子
            is_dave_rage = false;  //解除事件
            // The equipment found under this name is cast to Equipt_Dave to call eat_shawema.
            SigleManger_Mono<Equipment_Manager>.Instance.Get_Equipment(Equipment_Name.戴夫, out Equipment_Base equipment_Base);//根据名称获取戴夫的Equipment_Base组件
            (equipment_Base as Equipt_Dave).eat_shawema(); //获取的type强制转换Dave组件再触发吃函饼的事件;
            return;
        }

        //是否被烤
        if (is_hit)  //如果能被烤
        {
            // is_Cook_rage is tested first; when it is set, Push_Hit_Shawema is not called and no
            // slot is reserved.
            if (!is_Cook_rage && SigleManger_Mono<Shawema_Manager>.Instance.Push_Hit_Shawema(this)) //如果不能被厨师灭火 并且 函饼可以被放置到烤架上
            {
                // Exit_Hit_state frees the cook slot by event and clears is_hit, so Update stops
                // cooking once the item is in a list slot.
                Exit_Hit_state();//函饼拖动后可以离开
            }
            else //如果有厨师灭火 或者函饼不能被放置在烤架上
            {
                SigleManger_Mono<Shawema_Manager>.Instance.hid_all_shader(); //关闭所有灭火器
                return_Cook_Slot();//返回可触摸的状态
            }

        }
        else  //如果不能被烤 返回原地
        {
            return_Table_point();
        }
    }
    public void return_Table_point()  // 回到桌子上
    {
        stop_drag();
        // Dragging comes back only after the 0.3 s return tween ends.
        transform.DOMove(orignle, 0.3f).onComplete += () => { start_drag(); }; // 回到原地
    }
    public void return_Cook_Slot()  // 回到烤架上
    {
        stop_drag();
        transform.DOMove(orignle, 0.3f).onComplete += () => { start_drag(); };
    }
    public void Return_Pool()  // 回到对象池
    {
        SigleManger_Mono<Spawn_Manager>.Instance.Retun_comd_Shawema(this);
    }

    public void enter_hit_state(int _cook_id) //烤架后厨判定进入烤制状态
    {
        // A second call is ignored, so cook_id and orignle keep their first values.
        if (is_hit) //已经在烤架上的
        {
            return;
        }
        is_hit = true; //开始烤
        cook_id = _cook_id; //将烤架的id传回自己
        orignle = transform.position; //记录这次烤架停车的坐标点
    }

    public void Exit_Hit_state()
    {
        if (!is_hit)  //如果不能被烤就直接返回
        {
            return;
        }
        SigleManger<EventManager>.instatnce.InvokEvent<int>("remove_shawema_slot", cook_id); //抛出在烤架中移除信号
        // An uncooked item (or a burnt one, whose hit_state was cleared) loses its progress; a
        // cooked item is held at Hit_Time with the burnt mask reset.
        if (!hit_state) //如果烤熟后
        {
            Cur_Hit_Time = 0;
            update_hit_mask(0);
        }
        else if (!is_burnt) //如果烤好了还没烤焦
        {
            Cur_Hit_Time = Hit_Time;
            update_burnt_mask(0);
        }
        is_hit = false;

    }
    private void Update()
    {
        if (is_frezon) //如果被冰冻
        {
            return;
        }
        // Freezing or dragging pauses cooking without resetting Cur_Hit_Time.
        if (is_hit && !is_burnt && !is_drag) //如果可以烤并且没煳 并且现在不是拖动状态
        {

            //检测有没有被烤熟
            if (!is_burnt && Cur_Hit_Time >= Hit_Time) //如果对象池回来的时间大于预设时间
            {

                // The event and sprite swap happen only on the frame the item turns cooked;
                // complite_Hit below runs on every cooked frame.
                if (!hit_state) //如果可以烤并且没煳
                {
                    SigleManger<EventManager>.instatnce.InvokEvent<bool>("update_burst_shawema", true);//订阅烤熟信号
                    update_mask_sprite(2);
                }
                hit_state = true;  //烤熟状态改为真
                food_info.complite_Hit(); //判断所有的函饼属性
            }

            //检查是否烤焦
            if (Cur_Hit_Time >= Hit_Time * 2) //如果对象池回来的时间大于预设时间两倍
            {
                is_burnt = true; //烤焦状态改为真
                // Clearing hit_state makes a later Exit_Hit_state take the reset branch.
                hit_state = false;
            }
            Cur_Hit_Time += Time.deltaTime / Hit_Time;  //计算经过的时间


            if (hit_state) //切换颜色
            {
                update_burnt_mask(Cur_Hit_Time);
            }
            else
            {
                update_hit_mask(Cur_Hit_Time);
            }



        }
    }

    /// <summary>
    /// The parameter hides the hit_state field; the value 0 changes nothing.
    /// </summary>
    public void update_mask_sprite(int hit_state)  //判断饼底 和 烤的时间进行图片的切换
    {

        if (is_emoty)  //如果饼底为空
        {
            switch (hit_state)  //进行时间的判断
            {

                case 0: //传入在烤盘内
                    break;
                case 1: //传入为烤熟
                    model.sprite = nor_sprite_emoty;
                    sprit_controll.ResetReveal();  //重置遮罩
                    sprit_controll.GetComponent<SpriteRenderer>().sprite = hit_sprite_emoty; //遮罩切换图片为烤熟图片
                    break;
                case 2: //传入为烤焦
                    model.sprite = hit_sprite_emoty;
                    sprit_controll.ResetReveal(); //重置遮罩
                    sprit_controll.GetComponent<SpriteRenderer>().sprite = burst_sprite_emoty; //遮罩切换图片为烤焦图片
                    break;
            }
        }
        else //饼底为填充
        {
            switch (hit_state)
            {
                case 0:
                    break;
                case 1:
                    model.sprite = nor_sprite_fill;
                    sprit_controll.ResetReveal(); //重置遮罩
                    sprit_controll.GetComponent<SpriteRenderer>().sprite = hit_sprite_fill; //遮罩切换图片
                    break;
                case 2:
                    model.sprite = hit_sprite_fill;
                    sprit_controll.ResetReveal(); //重置遮罩
                    sprit_controll.GetComponent<SpriteRenderer>().sprite = burst_sprite_fill;  //遮罩切换图片
                    break;
            }
        }

    }
    public void update_hit_mask(float _value)  //设置烤熟遮罩
    {

        // Fraction of the cooked threshold: with Hit_Time 2 and Cur_Hit_Time 1 the mask is 0.5.
        float value = Mathf.Clamp01(_value * (1 / (Hit_Time)));
        sprit_controll.set_amout(value);
    }

    public void update_burnt_mask(float _value)  //设置烤焦遮罩
    {
        // Measures progress past Hit_Time: with Hit_Time 2, Cur_Hit_Time 3 gives 0.5 and anything
        // up to 2 gives 0.
        float value = Mathf.Clamp01((_value - Hit_Time) * (1 / (Hit_Time)));
        sprit_controll.set_amout(value);
    }

    public void Item_fly()  //函饼被调出烤架的方法
    {
        stop_drag(); //禁止拖动
        if (hit_state) //如果已经烤熟
        {
            SigleManger<EventManager>.instatnce.InvokEvent<bool>("update_burst_shawema", true);//订阅烤熟信号
        }
        // The int overload of Random.Range excludes its upper bound, so the sideways offset is -1
        // or 0.
        Vector3 drop_point = transform.position + Vector3.down * 5 + Vector3.right * Random.Range(-1, 1); //计算掉落点
        transform.DOJump(drop_point, Random.Range(3f, 5f), 1, 1).onComplete += () =>
        {
            Return_Pool(); //跳动结束后回到对象池
        };

    }


    public void Frezon_shawema()  // 函饼被冰墩冰冻的方法
    {
        stop_drag(); //禁止拖动
        // stop_drag does not clear is_drag, so this still shows whether a drag was under way.
        if (is_drag) //如果被拖动
        {
            // The start_drag at the end of this tween returns early because is_frezon is set by
            // then; Unfrezon_shawema restores dragging.
            return_Cook_Slot(); //返回烤架
        }
        food_info.frezon_Item(); //播放冰冻动画
        is_frezon = true; //冰冻状态变真
    }

    public void Unfrezon_shawema() //冰墩溶解后触发的方法
    {
        is_frezon = false;
        start_drag();
    }
}
