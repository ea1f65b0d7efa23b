// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (not Unity): lookups, enable state, coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        internal bool m_Started;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        /// <summary>
        /// Only a getter is given here, while Unity's Component.tag can also be set, which changes
        /// the tag of the GameObject.
        /// </summary>
        public string tag
        {
            get { return m_GameObject.tag; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        // Engine hooks for the stand-in's own components (not Unity API).
        protected internal virtual void EngineUpdate(float dt) { }
        protected internal virtual void EngineFixedUpdate(float dt) { }
        protected internal virtual void EngineAwake() { }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public virtual bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_Destroyed || !gameObject.activeInHierarchy) return;
                if (value) Engine.Wake(this);
                else Engine.Call(this, "OnDisable");
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            m_Coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in m_Coroutines.ToArray())
            {
                if (co.m_Root == routine) co.Stop();
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_Coroutines.ToArray()) co.Stop();
        }
    }
}
