// Stand-in for UnityEngine.Events (not Unity): src only imports the namespace; UnityAction types SceneManager.sceneLoaded.
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
