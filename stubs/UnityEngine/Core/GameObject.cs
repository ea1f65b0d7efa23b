// Stand-in for UnityEngine.GameObject (not Unity): hierarchy, activation, components, Find, SendMessage.
// Objects made from a blank placeholder prefab (m_Placeholder) add a component that is asked for and missing, and a
// script added there finds its empty serialized references as blank parts: an engine component on the same object
// when it has none, else a blank child named after the field (GameObject and Transform fields: that child).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Placeholder;
        internal bool m_IsAsset;
        internal bool m_DontDestroy;
        Transform m_Transform;

        /// <summary>
        /// A plain field with no range check, while Unity reports an error for a layer outside 0 to
        /// 31.
        /// </summary>
        public int layer;
        /// <summary>
        /// Any string is accepted here, while Unity throws when it is given a tag that is not
        /// defined in its tag list.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false, false) { }

        internal GameObject(string name, bool placeholder, bool asset)
        {
            this.name = name;
            m_Placeholder = placeholder;
            m_IsAsset = asset;
            m_Transform = new RectTransform();
            m_Transform.m_IsRect = placeholder;
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset) Engine.Register(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_IsAsset) return false;
                for (Transform t = m_Transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.m_ActiveSelf) return false;
                }
                return true;
            }
        }

        internal bool InAssetTree
        {
            get { return m_Transform.root.gameObject.m_IsAsset; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            var before = new List<GameObject>();
            CollectActive(this, before);
            m_ActiveSelf = value;
            if (value) Engine.ActivateTree(this);
            else
            {
                foreach (GameObject go in before) Engine.Deactivated(go);
            }
        }

        static void CollectActive(GameObject go, List<GameObject> list)
        {
            if (!go.activeInHierarchy) return;
            list.Add(go);
            foreach (Transform c in go.m_Transform.m_Children) CollectActive(c.gameObject, list);
        }

        internal Component AttachComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            c.EngineAwake();
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                m_Transform.m_IsRect = true;
                return m_Transform;
            }
            Component c = AttachComponent(type);
            if (m_Placeholder) FillBlankParts(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        static int s_FillDepth;

        internal void FillBlankParts(Component c)
        {
            if (c.GetType().Assembly == typeof(GameObject).Assembly || s_FillDepth > 2) return;
            s_FillDepth++;
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.GetValue(c) != null) continue;
                    if (ft == typeof(GameObject)) f.SetValue(c, m_Transform.Find(f.Name).gameObject);
                    else if (ft == typeof(Transform)) f.SetValue(c, m_Transform.Find(f.Name));
                    else if (CanAdd(ft) && !ft.IsAssignableFrom(c.GetType()) && !c.GetType().IsAssignableFrom(ft))
                    {
                        bool onSelf = ft.Assembly == typeof(GameObject).Assembly && Lookup(ft) == null;
                        f.SetValue(c, onSelf ? AddComponent(ft) : m_Transform.Find(f.Name).gameObject.GetComponent(ft));
                    }
                }
            }
            s_FillDepth--;
        }

        // Looks a component up; in a placeholder tree a missing one is added (blank prefab content).
        public Component GetComponent(Type type)
        {
            Component c = Lookup(type);
            if (c == null && m_Placeholder && CanAdd(type)) c = AddComponent(type);
            return c;
        }

        internal Component Lookup(Type type)
        {
            if (type == typeof(RectTransform)) return m_Transform.m_IsRect ? m_Transform : null;
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        internal static bool CanAdd(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            if (all.Length > 0) return all[0];
            if (m_Placeholder && CanAdd(typeof(T))) return (T)(object)AddComponent(typeof(T));
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.InAssetTree) return;
            foreach (Component c in go.m_Components)
            {
                if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
            }
            foreach (Transform child in go.m_Transform.m_Children) Collect(child.gameObject, list, includeInactive);
        }

        // Finds an active object by name, or by path ("A/B/C" starts at any object named A, "/A/B/C" at a root).
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject root in Engine.Roots())
            {
                foreach (GameObject start in Named(root, parts[0], rooted))
                {
                    Transform t = parts.Length == 1 ? start.m_Transform : start.m_Transform.FindExisting(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            return null;
        }

        static IEnumerable<GameObject> Named(GameObject go, string name, bool rootOnly)
        {
            if (!go.activeInHierarchy) yield break;
            if (go.name == name) yield return go;
            if (rootOnly) yield break;
            foreach (Transform c in go.m_Transform.m_Children.ToArray())
            {
                foreach (GameObject hit in Named(c.gameObject, name, false)) yield return hit;
            }
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            // Nothing here checks activeInHierarchy, so the MonoBehaviours of an inactive object
            // still get the call. Unity sends no messages to inactive objects.
            foreach (Component c in m_Components.ToArray())
            {
                if (c.m_Destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo m = Engine.FindMessage(c.GetType(), methodName);
                if (m == null) continue;
                received = true;
                Engine.Invoke(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
