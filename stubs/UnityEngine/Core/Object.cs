// Stand-in for UnityEngine.Object (not Unity): Unity null semantics, Instantiate, Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        readonly int m_InstanceId = ++s_NextId;
        internal bool m_Destroyed;
        string m_Name = "";

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public int GetInstanceID()
        {
            return m_InstanceId;
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object)) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj)) return;
            // The delay t is ignored, so the object always goes at the end of the current frame.
            // Unity waits t seconds before destroying it.
            Engine.ScheduleDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            // The flag goes on the root of the target's hierarchy, so a child keeps its whole tree
            // across unloads. Unity applies DontDestroyOnLoad only to root objects, or to
            // components on them, and warns for any other object.
            if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in Engine.LiveComponents())
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, true, position, rotation);
        }

        static Object Clone(Object original, Transform parent, bool worldPlaced, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            if (srcGo == null && original is Component) srcGo = ((Component)original).gameObject;
            if (srcGo == null)
            {
                // An object that is not a GameObject or a Component comes out as a new default
                // instance that copies only the name. Unity's Instantiate copies that object's
                // serialized data.
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = CopyTree(srcGo, map);
            clone.name = srcGo.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            if (parent != null) clone.transform.SetParent(parent, false);
            if (worldPlaced)
            {
                clone.transform.position = position.Value;
                clone.transform.rotation = rotation.Value;
            }
            Engine.ActivateTree(clone);
            return original is Component ? map[original] : clone;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.m_Placeholder, false);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.m_IsRect = src.transform.m_IsRect;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (src.transform is RectTransform && go.transform is RectTransform)
            {
                ((RectTransform)go.transform).sizeDelta = ((RectTransform)src.transform).sizeDelta;
                ((RectTransform)go.transform).anchoredPosition = ((RectTransform)src.transform).anchoredPosition;
            }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                map[c] = go.AttachComponent(c.GetType());
            }
            foreach (Transform child in src.transform.m_Children)
            {
                if (child.gameObject.m_Destroyed) continue;
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }

        // Unity copies the serialized fields: public or [SerializeField], not static, readonly or [NonSerialized].
        // The stand-in's own components copy their plain state (values, strings, object references).
        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool builtin = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (builtin)
                    {
                        if (f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(f.FieldType))
                            f.SetValue(dst, CopyValue(f.GetValue(src), map));
                    }
                    else if (Serialized(f))
                    {
                        f.SetValue(dst, CopyValue(f.GetValue(src), map));
                    }
                }
            }
            if (src is Behaviour) ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (t.IsArray)
            {
                Array src = (Array)v;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map), i);
                return dst;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList dst = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) dst.Add(CopyValue(item, map));
                return dst;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object dst = Activator.CreateInstance(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (Serialized(f)) f.SetValue(dst, CopyValue(f.GetValue(v), map));
                }
                return dst;
            }
            // A value of any other type, such as a Dictionary or a class without [Serializable],
            // is set to null on the copy, replacing whatever the new component's field initializer
            // made. Unity leaves the fields it cannot serialize as the new instance built them.
            return null;
        }
    }
}
