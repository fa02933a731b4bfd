/// <summary>
/// 第一次使用时创建，整个运行期间保留
/// </summary>
public class PersistentSingleton<T> where T : new()
{
    private static T _instance;
    /// <summary>
    /// Made with new T() on first read; for a value type T the null check never holds.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
