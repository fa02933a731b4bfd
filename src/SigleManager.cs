/*
 * Two singleton bases, each closed generic type having its own static field. SigleManger<T>
 * creates a plain T on the first read of instatnce. SigleManger_Mono<T> publishes a scene
 * component through Instance in Awake.
 */
using UnityEngine;

/// <summary>
/// c#单例模式，class结尾
/// </summary>
/// <typeparam name="T"></typeparam>
public class SigleManger<T> where T:new() {

    private static T _instance;
    public static T instatnce
    {
        get
        {
            if (_instance == null) {
                _instance = new T();
            }
            return _instance;
        }
    }
}

//让manager继承具有单例函数的父类，自动使用查找
//MonoBehaviour写法
//继承写法为 子类:父类<子类>
//unity单例模式, manager结尾
public class SigleManger_Mono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    //用来获取单例，其他方法写入这一行即可调用
    public static T Instance;
    /// <summary>
    /// Instance is null until this Awake runs, and another script's Awake may run first.
    /// </summary>
    public virtual void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(this);//在重复情况销毁自己
        }
        else
        {
            _instance = FindAnyObjectByType(typeof(T)) as T;
        }
        Instance=_instance;
    }
}
