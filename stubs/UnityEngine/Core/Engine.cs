// The stand-in's player loop (not Unity API): object registry, life cycle messages, frames, destruction, scene unloads.
// A frame: Start for new behaviours, FixedUpdate steps (fixed step, skipped while timeScale is 0) each followed by
// the physics step, Update, coroutines, LateUpdate, the engine components' tick, end-of-frame coroutines, destruction.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly Dictionary<string, MethodInfo> s_Messages = new Dictionary<string, MethodInfo>();
        static readonly List<Action> s_NextFrame = new List<Action>();
        static float s_FixedAccumulator;

        public static int FrameCount { get; private set; }

        /// <summary>What the host (the start program or a test) sets up before the first object is made.</summary>
        public static void Boot(string persistentDataPath)
        {
            Application.persistentDataPath = persistentDataPath;
            System.IO.Directory.CreateDirectory(persistentDataPath);
            PlayerPrefs.Load();
        }

        /// <summary>Queues work for the start of the next frame (e.g. a message the Java side sends).</summary>
        public static void PostToNextFrame(Action action)
        {
            s_NextFrame.Add(action);
        }

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
            s_Roots.Add(go);
        }

        internal static void Reparented(GameObject go, bool wasRoot)
        {
            if (go.m_IsAsset) return;
            if (wasRoot) s_Roots.Remove(go);
            if (go.transform.parent == null && !s_Roots.Contains(go)) s_Roots.Add(go);
        }

        internal static IEnumerable<GameObject> Roots()
        {
            return s_Roots.ToArray();
        }

        internal static IEnumerable<Component> LiveComponents()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c.m_Destroyed) continue;
                    if (c is Behaviour && !((Behaviour)c).m_Enabled) continue;
                    yield return c;
                }
            }
        }

        /// <summary>Components of type T on active objects (Behaviours: enabled only).</summary>
        public static List<T> Live<T>()
        {
            var list = new List<T>();
            foreach (Component c in LiveComponents())
            {
                if (c is T) list.Add((T)(object)c);
            }
            return list;
        }

        internal static MethodInfo FindMessage(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (s_Messages.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.ContainsGenericParameters)
                    {
                        m = mi;
                        break;
                    }
                }
                if (m != null) break;
            }
            s_Messages[key] = m;
            return m;
        }

        internal static void Invoke(Component c, MethodInfo m, object[] args)
        {
            try
            {
                var routine = m.Invoke(c, args) as System.Collections.IEnumerator;
                // Any message or SendMessage target that returns an IEnumerator is started as a
                // coroutine here, including Awake and Update. Unity runs only some messages, such
                // as Start, as coroutines.
                if (routine != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>Calls a message (Awake, Update, ...) on a MonoBehaviour if it declares one.</summary>
        internal static void Call(Component c, string message)
        {
            if (!(c is MonoBehaviour) || c.m_Destroyed) return;
            MethodInfo m = FindMessage(c.GetType(), message);
            if (m != null && m.GetParameters().Length == 0) Invoke(c, m, null);
        }

        // Awake (once) and OnEnable when a component becomes active and enabled.
        internal static void Wake(Component c)
        {
            if (c.m_Destroyed) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour && ((Behaviour)c).m_Enabled && !c.m_Destroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
        }

        internal static void ActivateTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray()) Wake(c);
            foreach (Transform child in go.transform.m_Children.ToArray()) ActivateTree(child.gameObject);
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is Behaviour && ((Behaviour)c).m_Enabled) Call(c, "OnDisable");
                if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
            }
        }

        internal static void ScheduleDestroy(Object o)
        {
            if (!s_DestroyQueue.Contains(o)) s_DestroyQueue.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.m_Destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (active && c is Behaviour && ((Behaviour)c).m_Enabled) Call(c, "OnDisable");
                    if (c.m_Awoken) Call(c, "OnDestroy");
                    if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
                    c.m_Destroyed = true;
                }
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                go.m_Destroyed = true;
                s_Objects.Remove(go);
                s_Roots.Remove(go);
                return;
            }
            Component comp = o as Component;
            if (comp != null)
            {
                // A Transform is silently left in place here. Unity also refuses to destroy a
                // Transform, but it logs an error.
                if (comp is Transform) return;
                if (comp.gameObject.activeInHierarchy && comp is Behaviour && ((Behaviour)comp).m_Enabled) Call(comp, "OnDisable");
                if (comp.m_Awoken) Call(comp, "OnDestroy");
                if (comp is MonoBehaviour) ((MonoBehaviour)comp).StopAllCoroutines();
                comp.m_Destroyed = true;
                comp.gameObject.m_Components.Remove(comp);
                return;
            }
            o.m_Destroyed = true;
        }

        /// <summary>Unloads the scene: every root object not kept by DontDestroyOnLoad is destroyed.</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject root in s_Roots.ToArray())
            {
                if (!root.m_DontDestroy) DestroyNow(root);
            }
        }

        static List<Behaviour> Behaviours()
        {
            var list = new List<Behaviour>();
            foreach (Component c in LiveComponents())
            {
                if (c is MonoBehaviour) list.Add((Behaviour)c);
            }
            return list;
        }

        static void Pass(string message)
        {
            foreach (Behaviour b in Behaviours())
            {
                if (!b.isActiveAndEnabled || b.m_Destroyed) continue;
                if (!b.m_Started)
                {
                    b.m_Started = true;
                    Call(b, "Start");
                    if (!b.isActiveAndEnabled || b.m_Destroyed) continue;
                }
                if (message != null) Call(b, message);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            // LiveComponents skips disabled Behaviours, so the coroutines of a disabled
            // MonoBehaviour stop advancing here. In Unity they keep running until the behaviour is
            // destroyed or its object is deactivated.
            foreach (Component c in LiveComponents())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                foreach (Coroutine co in mb.m_Coroutines.ToArray())
                {
                    if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy) co.Tick(endOfFrame);
                }
            }
        }

        /// <summary>Runs one frame of dt unscaled seconds (the start program uses 1/30 s).</summary>
        public static void Frame(float dt)
        {
            FrameCount++;
            Time.BeginFrame(dt);
            Input.BeginFrame();
            foreach (Action a in s_NextFrame.ToArray())
            {
                s_NextFrame.Remove(a);
                a();
            }
            Pass(null);
            if (Time.timeScale > 0f)
            {
                s_FixedAccumulator += Time.deltaTime;
                while (s_FixedAccumulator >= Time.fixedDeltaTime)
                {
                    s_FixedAccumulator -= Time.fixedDeltaTime;
                    Time.m_InFixed = true;
                    Pass("FixedUpdate");
                    foreach (Component c in LiveComponents()) c.EngineFixedUpdate(Time.fixedDeltaTime);
                    Physics.Step();
                    Time.m_InFixed = false;
                }
            }
            Pass("Update");
            RunCoroutines(false);
            SceneManagement.SceneManager.Tick();
            Pass("LateUpdate");
            foreach (Component c in LiveComponents()) c.EngineUpdate(Time.deltaTime);
            RunCoroutines(true);
            foreach (Object o in s_DestroyQueue.ToArray())
            {
                s_DestroyQueue.Remove(o);
                DestroyNow(o);
            }
            Input.EndFrame();
        }

        /// <summary>What Unity does when the player quits: OnApplicationQuit on every behaviour, prefs saved.</summary>
        public static void Quit()
        {
            foreach (Behaviour b in Behaviours()) Call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }
}
