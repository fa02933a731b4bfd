/*
 * Recycles objects by name. PoolManager maps each name to a PoolData holding four queues, one each
 * for plain GameObjects, Images, Zombie_Base and Food_Info, and a spawn and push method serve each
 * type. A spawn takes from the matching queue when it has items; otherwise it instantiates the
 * prefab and renames the copy to the key, so the same name can push it back later. A push parents
 * the object under a per-name holder beneath a shared root, which is created lazily, and
 * deactivates it. ClearPool forgets every name at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PoolManager : SigleManger< PoolManager>
{

    //存放全部池子的队列
    public Dictionary<string, PoolData> PoolDic = new Dictionary<string, PoolData>();
    /// <summary>
    /// Root for all pooled objects. Any push that finds it null recreates it, including after Unity
    /// destroyed it with its scene.
    /// </summary>
    public GameObject poolObject; //这个是总的集合父物体

    //对外提供的方法，用来获取从池子中获取东西
    public GameObject spwnObj(GameObject obj, string name, Transform parent = null)
    {
        // Only the plain-GameObject queue is checked, so an object pushed through a typed method
        // is not returned here even under the same name.
        if (PoolDic.ContainsKey(name) && PoolDic[name].PoolQueue.Count>0)
        { //池子存在且有东西的话就从池子中拿
            return PoolDic[name].GetObj(parent); //把池子中的东西拿出来返回
        }
        // The new copy goes straight under parent; it enters the pool only when pushed later.
        GameObject temp = GameObject.Instantiate(obj,parent);
        temp.name = name;
        return temp;//没有就实例化新的
    }
    //为image重写的方法，因为获得主体为Image组件，并不是gameobject
    public Image spwnObj_image(Image obj, string name, Transform parent)
    {

        if (PoolDic.ContainsKey(name) && PoolDic[name].PoolQueue_image.Count > 0)
        { //池子存在且有东西的话就从池子中拿
            return PoolDic[name].GetObj_image(parent); //把池子中的东西拿出来返回
        }
        // Instantiating a component clones its whole GameObject and returns the matching component
        // on the copy.
        Image temp = GameObject.Instantiate(obj, parent);
        temp.name = name;
        return temp;//没有就实例化新的
    }

    public Food_Info spwnObj_food(Food_Info obj, string name, Transform parent)
    {
        if (PoolDic.ContainsKey(name) && PoolDic[name].PoolQueue_Food.Count > 0)
        { //池子存在且有东西的话就从池子中拿
            return PoolDic[name].GetObj_Food(parent); //把池子中的东西拿出来返回
        }
        Food_Info temp = GameObject.Instantiate(obj, parent);
        temp.name = name;
        return temp;//没有就实例化新的
    }

    public Zombie_Base spwnObj_zombie(Zombie_Base obj, string name, Transform parent)
    {
        if (PoolDic.ContainsKey(name) && PoolDic[name].PoolQueue_zombie.Count > 0)
        { //池子存在且有东西的话就从池子中拿
            return PoolDic[name].GetObj_zombie(parent); //把池子中的东西拿出来返回
        }
        Zombie_Base temp = GameObject.Instantiate(obj, parent);
        temp.name = name;
        return temp;//没有就实例化新的
    }
    //用来把物体存入池子中
    public void PushObj_Food(Food_Info obj, string objName)
    {

        // Pooled objects are inactive, so this check makes a second push of an already pooled
        // object do nothing.
        if (!obj.gameObject.activeSelf)
        {
            return;
        }
        //外部来的物体进入Pool池子
        if (poolObject == null)
        {
            // The root has no parent, so it sits at the scene's top level.
            poolObject = new GameObject("Pool");
            poolObject.transform.parent = null;
        }
        //判断有没有对应的池子，没有的话创建pool并初始化
        if (!PoolDic.ContainsKey(objName))
        {
            // A new PoolData creates its holder object under the root; one PoolData serves all
            // four types for that name.
            PoolDic.Add(objName, new PoolData(poolObject, objName));
        }
        //存东西
        PoolDic[objName].PushObj_Food(obj);
    }
    //用来把物体存入池子中
    public void PushObj_zombie(Zombie_Base obj, string objName)
    {

        if (!obj.gameObject.activeSelf)
        {
            return;
        }
        //外部来的物体进入Pool池子
        if (poolObject == null)
        {
            poolObject = new GameObject("Pool");
            poolObject.transform.parent = null;
        }
        //判断有没有对应的池子，没有的话创建pool并初始化
        if (!PoolDic.ContainsKey(objName))
        {
            PoolDic.Add(objName, new PoolData(poolObject, objName));
        }
        //存东西
        PoolDic[objName].PushObj_zombie(obj);
    }
    //用来把物体存入池子中
    public void PushObj_Image(Image obj, string objName)
    {

        if (!obj.gameObject.activeSelf)
        {
            return;
        }
        //外部来的物体进入Pool池子
        if (poolObject == null)
        {
            poolObject = new GameObject("Pool");
            poolObject.transform.parent = null;
        }
        //判断有没有对应的池子，没有的话创建pool并初始化
        if (!PoolDic.ContainsKey(objName))
        {
            PoolDic.Add(objName, new PoolData(poolObject, objName));
        }
        //存东西
        PoolDic[objName].PushObj_image(obj);
    }

    //用来把物体存入池子中
    public void PushObj(GameObject obj,string objName){

        if (!obj.gameObject.activeSelf)
        {
            return; 
        }
        //外部来的物体进入Pool池子
        if(poolObject==null){
            poolObject = new GameObject("Pool");
            poolObject.transform.parent = null;
        }
        //判断有没有对应的池子，没有的话创建pool并初始化
        if(!PoolDic.ContainsKey(objName)){
            PoolDic.Add(objName, new PoolData(poolObject, objName));
        }
        //存东西
        PoolDic[objName].PushObj(obj);
    }

    /// <summary>
    /// Only the dictionary is emptied; poolObject is kept. The next push for a name builds a fresh
    /// PoolData and holder.
    /// </summary>
    public void ClearPool()
    {
        PoolDic.Clear();
    }

}
/// <summary>
/// Per-name storage: one holder object plus four queues. Each spawn and push pair touches only its
/// own queue.
/// </summary>
public class PoolData
{
    //池子中的队列，存放对象
    public Queue<GameObject> PoolQueue;
    public Queue<Image> PoolQueue_image;
    public Queue<Zombie_Base> PoolQueue_zombie;
    public Queue<Food_Info> PoolQueue_Food;
    //用来充当对象的父物体， 堆放对象的节点
    public GameObject PoolDataObj;
    public PoolData(GameObject fatherObj,string name)
    {
        PoolQueue = new Queue<GameObject>();
        PoolQueue_image = new Queue<Image>();
        PoolQueue_zombie = new Queue<Zombie_Base>();
        PoolQueue_Food = new Queue<Food_Info>();
        // The holder carries the pool key as its name and sits under the root, so objects of one
        // name are grouped in the hierarchy.
        PoolDataObj = new GameObject(name);
        PoolDataObj.transform.parent = fatherObj.transform;
    }

    public void PushObj(GameObject obj)
    {
        PoolQueue.Enqueue(obj);//obj入队
        obj.transform.SetParent(PoolDataObj.transform);//入队的物体执行的操作
        obj.SetActive(false);//使物体不可见
    }

    public void PushObj_image(Image obj)
    {
        PoolQueue_image.Enqueue(obj);//obj入队
        obj.transform.SetParent(PoolDataObj.transform);//入队的物体执行的操作
        obj.gameObject.SetActive(false);//使物体不可见
    }
    public void PushObj_Food(Food_Info obj)
    {
        PoolQueue_Food.Enqueue(obj);//obj入队
        obj.transform.SetParent(PoolDataObj.transform);//入队的物体执行的操作
        obj.gameObject.SetActive(false);//使物体不可见
    }public void PushObj_zombie(Zombie_Base obj)
    {
        PoolQueue_zombie.Enqueue(obj);//obj入队
        obj.transform.SetParent(PoolDataObj.transform);//入队的物体执行的操作
        obj.gameObject.SetActive(false);//使物体不可见
    }
    public Food_Info GetObj_Food(Transform parent)
    {
        // Callers check the count first, since Dequeue on an empty queue throws. A destroyed
        // object compares equal to null in Unity; it is dropped and null goes back to the caller.
        Food_Info obj = PoolQueue_Food.Dequeue();
        if (obj == null)
        {
            Debug.Log("miss");
            return null;
        }
        // When fewer than 2 remain, two clones of the outgoing object, made while it is still
        // inactive, are queued. For example, with 1 queued, the dequeue leaves 0 and the refill
        // gives 2; with 2 queued, it leaves 1 and then 3.
        if (PoolQueue_Food.Count < 2)
        {
            string tempName = obj.name;
            for (int i = 0; i < 2; i++)
            {
                Food_Info tempobj = GameObject.Instantiate(obj);
                tempobj.name = tempName;
                PushObj_Food( tempobj);
            }    
        }//预防加载不及时
        // Assigning transform.parent keeps the object's world position.
        obj.transform.parent = parent;
        obj.gameObject.SetActive(true);//使其存在
        return obj;
    } 
    public Zombie_Base GetObj_zombie(Transform parent)
    {
        Zombie_Base obj = PoolQueue_zombie.Dequeue();
        if (obj == null)
        {
            Debug.Log("miss");
            return null;
        }
        if (PoolQueue_zombie.Count < 2)
        {
            string tempName = obj.name;
            for (int i = 0; i < 2; i++)
            {
                Zombie_Base tempobj = GameObject.Instantiate(obj);
                tempobj.name = tempName;
                PushObj_zombie( tempobj);
            }    
        }//预防加载不及时
        obj.transform.parent = parent;
        obj.gameObject.SetActive(true);//使其存在
        return obj;
    }    
    //从队头出队
    public Image GetObj_image(Transform parent)
    {
        Image obj = PoolQueue_image.Dequeue();
        if (obj ==null)
        {
            Debug.Log("miss");
            return null;
        }
        if (PoolQueue_image.Count < 2)
        {
            string tempName = obj.name;
            for(int i = 0; i < 2; i++)
            {
                Image tempobj = GameObject.Instantiate(obj);
                tempobj.name = tempName;
                PushObj_image( tempobj);
            }    
        }//预防加载不及时
        // Unlike the other getters, the image is also snapped to its new parent's origin.
        obj.transform.SetParent(parent);
        obj.transform.localPosition = Vector3.zero;
        obj.gameObject.SetActive(true);//使其存在
        return obj;
    }

    public GameObject GetObj(Transform parent)
    {
        GameObject obj = PoolQueue.Dequeue();
        if (obj == null)
        {
            Debug.Log("miss");
            return null;
        }
        if(PoolQueue.Count<2)
        {
            string tempName = obj.name;
            for (int i = 0; i < 2; i++)
            {
                GameObject tempobj=GameObject.Instantiate(obj);
                tempobj.name = tempName;
                PushObj(tempobj);
            }    
        }//预防加载不及时

        obj.transform.parent = parent;
        obj.SetActive(true);//使其存在
        return obj;
    }
}
