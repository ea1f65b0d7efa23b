// Stand-in for UnityEngine.SceneManagement (not Unity): scenes are empty (not written); loading one unloads every
// object not kept by DontDestroyOnLoad. LoadSceneAsync's progress climbs to 0.9 and waits for allowSceneActivation.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string m_Scene;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        static AsyncOperation s_Loading;

        internal static void Tick()
        {
            AsyncOperation op = s_Loading;
            if (op == null) return;
            if (op.progress < 0.9f)
            {
                // Progress rises by a fixed 0.3 per tick, not with real loading work: from 0 it
                // reads 0.3, 0.6, then 0.9, and the scene switches on the next tick if activation
                // is allowed.
                op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
                return;
            }
            if (!op.allowSceneActivation) return;
            s_Loading = null;
            Engine.UnloadScene();
            op.progress = 1f;
            op.isDone = true;
            if (sceneLoaded != null) sceneLoaded(new Scene { name = op.m_Scene }, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            s_Loading = new AsyncOperation { m_Scene = sceneName, allowSceneActivation = true };
            return s_Loading;
        }

        public static void LoadScene(string sceneName)
        {
            s_Loading = new AsyncOperation { m_Scene = sceneName, progress = 0.9f };
        }
    }
}
