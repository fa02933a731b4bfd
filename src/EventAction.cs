/*
 * Wrappers for a UnityAction with zero, one or two parameters. EventManager keeps them all in one
 * IEvent dictionary and casts each back to the matching type to chain, unchain or invoke handlers.
 */
using UnityEngine.Events;

/// <summary>
/// 构造时注册事件
/// </summary>
public class EventAction : IEvent
{
    public UnityAction action;
    public EventAction(UnityAction _action)
    {
        action += _action;
    }
}

public class EventAction<T> : IEvent
{
    public UnityAction<T> action;
    public EventAction(UnityAction<T> _action)
    {
        action += _action;
    }
}

public class EventAction<T,T1> : IEvent
{
    public UnityAction<T,T1> action;
    public EventAction(UnityAction<T, T1> _action)
    {
        action += _action;
    }
}
