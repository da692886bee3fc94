/// <summary>
/// Plain singleton: one instance made on first use.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T _instance;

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

    /// <summary>
    /// Drops the instance; the next use makes a new one.
    /// </summary>
    public static void ClearSingleton()
    {
        _instance = null;
    }
}
