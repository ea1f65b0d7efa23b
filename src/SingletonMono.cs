using UnityEngine;

/// <summary>
/// Single component of type T. Instance is the one already in the scene (e.g. the GiftManager
/// prefab instance made by GameInterface); only when there is none, a new GameObject is made with
/// the component. A destroyed instance compares equal to null, so it is looked up again.
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType<T>();
                if (s_Instance == null)
                {
                    s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return s_Instance;
        }
    }
}
