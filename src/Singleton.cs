/// <summary>
/// Lazy single instance of a plain class, made with new T() on first use (UIManager).
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new T();
            }
            return s_Instance;
        }
    }
}
