/// <summary>
/// Lazy single instance of a plain class, made with new T() on first use and kept for the whole
/// run (GameSceneManager, RoleService, MessageCenter, ...).
/// </summary>
public class SingletonNoMono<T> : Singleton<T> where T : class, new()
{
}
