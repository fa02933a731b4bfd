/// <summary>
/// 事件字典的条目类型，EventAction 实现它
/// </summary>
public interface IEvent
{
}
