/*
 * Central factory for the game's spawned objects. Shawema objects and camera effects come from
 * queues kept here, while coins are created fresh and destroyed on return. Food images, food
 * items, bullets, fire effects, diamonds and zombies go through PoolManager.instatnce, keyed by
 * the prefab's name on spawn and by the object's own name on return. It also converts a cost into
 * silver and gold coins, spawning the gold ones over several frames before signalling completion.
 * inite_Spanw_mana must run before any queue is used; Start calls it.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Spawn_Manager : SigleManger_Mono<Spawn_Manager>
{
    public GameObject wandoi_bullet;
    public GameObject yumi_bullet;
    public GameObject juanxcai_bullet;
    public GameObject Yumibin_bullet;
    public SpriteRenderer camare_vxf_prefab;
    public GameObject diadomd_prefab;
    public GameObject fire_vxf;

    public shawema shawema_prefab;
    public com_shawema comd_shawema_prefab;
    public Coin coin_prefab;


    public Queue<shawema> shawema_queue;
    public Queue<com_shawema> comnd_shawema_queue;

    /// <summary>
    /// Camera effect sprites waiting for reuse, each parented to the main camera.
    /// </summary>
    public Queue<SpriteRenderer> camare_vxf;
    /// <summary>
    /// Coin_pool_count mirrors this queue's count each time a coin spawns.
    /// </summary>
    public Queue<Coin> Coin_gold;

    public Transform shawema_target;
    public Image shawema_food;
    public Image dashuang_food;
    public Image Coca_food;
    public Image coffe_food;
    public Image sumer_food;

    public Food_Info Dashuan;
    public Food_Info water;
    public Food_Info sumer;

    public List<Zombie_Base> spawn_zombie_list;
    public Transform zombiecontain;

    public int Coin_pool_count;
  
    private void Start()
    {
        inite_Spanw_mana();
    }
   
    public void inite_Spanw_mana()
    {
        shawema_queue = new Queue<shawema>();
        comnd_shawema_queue = new Queue<com_shawema>();
        camare_vxf = new Queue<SpriteRenderer>();
        Coin_gold = new Queue<Coin>();
        // Three shawema are prepared up front, and the queue grows by two whenever it runs empty.
        for (int i = 0; i < 3; i++)
        { 
            shawema shawema_first = Instantiate(shawema_prefab);
            shawema_first.gameObject.SetActive(false);
            shawema_queue.Enqueue(shawema_first);
        }
        
       

    }
    //---------------获取图片------------------
    public Image spawn_Food_image(food_type name, Transform parent = null, water_type wate = water_type.caco, creat_Item dot_fill = creat_Item.Null)
    {
        // Returns null for a food type without a case here; only a shawema image gets its tag set
        // from dot_fill.
        Image obj = null;
        switch (name)
        {
            case food_type.沙威玛:
                obj = PoolManager.instatnce.spwnObj_image(shawema_food, shawema_food.name, parent);
                obj.GetComponent<Shawema_tag>().set_tag(dot_fill);
                // Color and scale are reset so that a reused image starts from the prefab's look.
                obj.color = Color.white;
                obj.transform.localScale = shawema_food.transform.localScale;
                break;
            case food_type.大蒜:
                obj = PoolManager.instatnce.spwnObj_image(dashuang_food, dashuang_food.name, parent);
                obj.color = Color.white;
                obj.transform.localScale = dashuang_food.transform.localScale;
                break;
            case food_type.阳光菇:
                obj = PoolManager.instatnce.spwnObj_image(sumer_food, sumer_food.name, parent);
                obj.color = Color.white;
                obj.transform.localScale = sumer_food.transform.localScale;
                break;
            case food_type.饮料:
                // Any water type other than caco yields the coffee image.
                if (wate == water_type.caco)
                {
                    obj = PoolManager.instatnce.spwnObj_image(Coca_food, Coca_food.name, parent);
                    obj.transform.localScale = Coca_food.transform.localScale;
                }
                else
                {
                    obj = PoolManager.instatnce.spwnObj_image(coffe_food, coffe_food.name, parent);
                    obj.transform.localScale = coffe_food.transform.localScale;
                }
                obj.color = Color.white;
                break;
        }
        return obj;
    }


    //--------------获取食材-----------------
    public Food_Info spawn_Food_info(food_type name, Transform parent = null)
    {
        // Food types without a case here, such as 沙威玛, return null.
        Food_Info obj = null;
        switch (name)
        {
            case food_type.大蒜:
                obj = PoolManager.instatnce.spwnObj_food(Dashuan, Dashuan.name, parent);
                break;
            case food_type.阳光菇:
                obj = PoolManager.instatnce.spwnObj_food(sumer, sumer.name, parent);
                break;
            case food_type.饮料:
                obj = PoolManager.instatnce.spwnObj_food(water, water.name, parent);
                break;
        }
        return obj;
    }


    //-----------------获取子弹------------------------

    public GameObject spawn_bullet( creat_Item name, Transform parent = null)
    {
        // Item kinds other than the four listed return null.
        GameObject bullet = null;

        switch (name)
        {
            case creat_Item.豌豆:
                bullet = PoolManager.instatnce.spwnObj(wandoi_bullet, wandoi_bullet.name, parent);
                break;
            case creat_Item.玉米:
                bullet = PoolManager.instatnce.spwnObj(yumi_bullet, yumi_bullet.name, parent);
                break;
            case creat_Item.卷心菜:
                bullet = PoolManager.instatnce.spwnObj(juanxcai_bullet, juanxcai_bullet.name, parent);
                break;
            case creat_Item.玉米饼:
                bullet = PoolManager.instatnce.spwnObj(Yumibin_bullet, Yumibin_bullet.name, parent);
                break;
        }

        return bullet;
    }
 
    //----------------沙威玛生产-----------------
     public com_shawema spawn_comd_Shawema()
    {
        // An empty queue is topped up with two inactive copies before one is taken.
        if (comnd_shawema_queue.Count < 1)
        {
            for (int i = 0; i < 2; i++)
            {
                com_shawema comnd_shawema_one = Instantiate(comd_shawema_prefab);
                comnd_shawema_one.gameObject.SetActive(false);
                comnd_shawema_queue.Enqueue(comnd_shawema_one);
            }
        }

        com_shawema spawn_shawma = comnd_shawema_queue.Dequeue();
        spawn_shawma.gameObject.SetActive(true);
        // Each one starts at shawema_target.
        spawn_shawma.transform.position = shawema_target.position;
      
        return spawn_shawma;
    }

    public shawema spawn_Shawema(Vector3 start_point)
    {
        if (shawema_queue.Count < 1)
        {
            for (int i = 0; i < 2; i++)
            {
                shawema shawema_one = Instantiate(shawema_prefab);
                shawema_one.gameObject.SetActive(false);
                shawema_queue.Enqueue(shawema_one);
            }
        }
        shawema spawn_shawma = shawema_queue.Dequeue();
        spawn_shawma.gameObject.SetActive(true);
        spawn_shawma.transform.position = start_point;
        // Earlier state is cleared before the move, and init_Shawema runs only when the 0.3 s move
        // to shawema_target ends.
        spawn_shawma.clear_Last_infp();

        spawn_shawma.transform.DOMove(shawema_target.position, 0.3f).onComplete += () =>
        {
            spawn_shawma.init_Shawema();
        };
        
        return spawn_shawma;

    }

    public void return_Food(Food_Info food)
    {
        PoolManager.instatnce.PushObj_Food(food, food.name);
    }

    public void Retun_comd_Shawema(com_shawema shama)
    {
        // Returned shawema are hidden and queued for the next spawn.
        shama.gameObject.SetActive(false);
        comnd_shawema_queue.Enqueue(shama);
    }

    public void Retun_Shawema(shawema shama)
    {
        shama.gameObject.SetActive(false);
        shawema_queue.Enqueue(shama);
    }
   
    public void return_Obj(GameObject obj)
    {
        PoolManager.instatnce.PushObj(obj, obj.name);
    }
    public void return_Image(Image image)
    {
        PoolManager.instatnce.PushObj_Image(image, image.name);
    }
    public GameObject Spawn_gameobj(GameObject obj, Transform parent = null)
    {
        return PoolManager.instatnce.spwnObj(obj, obj.name, parent);
    }
    public GameObject spawn_fire_Vxf(Transform parent = null)
    {
        return PoolManager.instatnce.spwnObj(fire_vxf, fire_vxf.name, parent);
    }   
    //--------------生成僵尸----------------
    public Zombie_Base Spawn_Zombie(zombie_type type)
    {
        // The first prefab in spawn_zombie_list with the requested type is spawned under
        // zombiecontain; if none matches, the result is null.
        foreach (Zombie_Base zombie in spawn_zombie_list)
        {
            if (zombie.type == type)
            {
                return PoolManager.instatnce.spwnObj_zombie(zombie, zombie.name, zombiecontain);
            }
        }
        return null;
    }

    public void Return_Zombie(Zombie_Base zombie)
    {
        PoolManager.instatnce.PushObj_zombie(zombie, zombie.name);
    }


    #region 生成金币
    //-----------生成金币-----------
    public void calcution_Coin_Count(int Cost, Vector3 spawn_point, UnityEngine.Events.UnityAction exit_action, bool is_thief = false)
    {
        // exit_action runs once on every path: right away for a cost of 0 or 1, or after the last
        // gold coin for larger costs.
        if (Cost <= 0)
        {
            exit_action.Invoke();
            return;
        }
        if (Cost < 2)
        {
            Spawn_Coin(spawn_point, true, is_thief);
            exit_action.Invoke();
            return;
        }

        // A gold coin is worth 2 and a silver one 1, so a cost of 7 gives 3 gold and 1 silver.
        int gold_count = Cost / 2;
        int ying_count = Cost % 2;
        for (int i = 0; i < ying_count; i++)
        {
            Spawn_Coin(spawn_point, true, is_thief);
        }
        // Gold coins appear one per short wait, so exit_action fires only after the coroutine has
        // spawned them all.
        StartCoroutine(delay_spawn_coin(gold_count, spawn_point, is_thief, exit_action));


    }
    public IEnumerator delay_spawn_coin(int count, Vector3 spawn_point, bool is_thief, UnityEngine.Events.UnityAction exit_action)
    {
        for (int i = 0; i < count; i++)
        {
            Spawn_Coin(spawn_point, false, is_thief);
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.04f, 0.01f));
        }
        exit_action.Invoke();
    }


    public void Spawn_Coin(Vector3 spawn_point , bool is_ying, bool is_thief = false)
    {
        // Each coin is instantiated from the prefab rather than taken from Coin_gold, and
        // return_Coin destroys it.
        Coin coin = Instantiate(coin_prefab);
        coin.transform.position = spawn_point;
        coin.gameObject.SetActive(true);
        coin.inite_Coin(is_ying,is_thief);
        Coin_pool_count = Coin_gold.Count;
    }

    public void spawn_diadamnd(Vector3 point)
    {
        // Diamonds come from the shared pool and are placed after spawning.
        GameObject obj = PoolManager.instatnce.spwnObj(diadomd_prefab, diadomd_prefab.name);
        obj.transform.position = point;
    }
    
    public void return_Coin(Coin coin)
    {
        Destroy(coin.gameObject);
    }

    public void spawn_camare_vxf(Vector3 point)
    {
        // At least two sprites are kept queued before one is taken, so Dequeue never meets an
        // empty queue.
        if (camare_vxf.Count < 2)
        {
            SpriteRenderer news = Instantiate(camare_vxf_prefab,Camera.main.transform);
            news.gameObject.SetActive(false);
            camare_vxf.Enqueue(news);
        }
        // Only x and y come from the hit point; z is fixed at 9.
        point.z = 9; 
        SpriteRenderer newvxf = camare_vxf.Dequeue();
        newvxf.gameObject.SetActive(true);
        newvxf.transform.position = point;
        // Alpha is set to full at once and then fades to zero over 3 seconds, after which the
        // sprite is hidden and queued again.
        newvxf.DOFade(1,0);
        newvxf.DOFade(0, 3).onComplete += () =>
        {
            newvxf.gameObject.SetActive(false);
            camare_vxf.Enqueue(newvxf);
        };
    }
    #endregion
}
