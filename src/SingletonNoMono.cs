/// <summary>
/// Lazy single instance of a plain class, made with new T() on first use and kept for the whole
/// run (GameSceneManager, RoleService, MessageCenter, ...).
/// </summary>
public class SingletonNoMono<T> where T : class, new()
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
