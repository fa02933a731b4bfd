/*
 * Event bus keyed by name. AddEvent creates a wrapper on first registration and chains later
 * handlers onto it, RemoveEvent unchains them, and InvokEvent calls every chained handler. All
 * calls for one name must use the same parameter types, because each method casts the stored
 * IEvent to the wrapper for its own signature.
 */
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// 事件管理器，单例存储事件
/// </summary>
public class EventManager : SigleManger<EventManager>
{
    public Dictionary<string, IEvent> EventDic = new Dictionary<string, IEvent>();

    /// <summary>
    /// 注册事件
    /// </summary>
    /// <param name="name">事件名字，仅内容匹配</param>
    /// <param name="action">对应要触发事件内容</param>
    public void AddEvent(string name, UnityAction action)
    {
        //当原本字典有当前键时
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction).action += action;
        }
        //当原本字典没有当前键，初次创建事件时
        else
        {
            //当事件第一次注册的时候，创建事件加入到字典中
            EventDic.Add(name, new EventAction(action));
        }
    }

    public void AddEvent<T>(string name, UnityAction<T> action)
        
    {
        // If the name was registered with other parameter types, the as-cast gives null and +=
        // throws NullReferenceException.
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction<T>).action += action;
        }
        else
        {
            EventDic.Add(name, new EventAction<T>(action));
        }
    }

    public void AddEvent<T, T1>(string name, UnityAction<T, T1> action)
    {
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction<T,T1>).action += action;
        }
        else
        {
            EventDic.Add(name, new EventAction<T,T1>(action));
        }
    }


    public void RemoveEvent(string name, UnityAction action)
    {
        // The key stays after the last handler is removed. Later invokes skip the null delegate
        // through ?.Invoke, and a later AddEvent chains onto it again.
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction).action -= action;
        }
    }

    public void RemoveEvent<T>(string name, UnityAction<T> action)
    {
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction<T>).action -= action;
        }
    }

    public void RemoveEvent<T, T1>(string name, UnityAction<T, T1> action)
    {
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction<T, T1>).action -= action;
        }
    }


    public void InvokEvent(string name)
    {
        if (EventDic.ContainsKey(name))
        {
            // Only the one matching key runs its handlers, the same result as a direct lookup.
            foreach (var pair in EventDic)
            {
                if (pair.Key == name)
                {
                    (pair.Value as EventAction).action?.Invoke();
             }
            }
        }
    }

    public void InvokEvent<T>(string name, T value)
    {
        // T must match the registered type exactly; otherwise the cast gives null and this throws.
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction<T>).action?.Invoke(value);
        }
    }

    public void InvokEvent<T, T1>(string name,T value, T1 value2)
    {
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction<T, T1>).action?.Invoke(value, value2);
        }
    }

    /// <summary>
    /// Drops every registration at once, including handlers that other objects added.
    /// </summary>
    public void ClearEvent()
    {
        EventDic.Clear();
    }
}
