using UnityEngine;
using System;
using System.Collections.Generic;


public delegate void CyMessageDelegate();
/// <summary>
/// Listener signature for MessageCenter.AddListener&lt;T&gt;, as with ShowSystemData and
/// PlayerData.
/// </summary>
public delegate void CyMessageDelegate<T>(T Parameter);

/// <summary>
/// Named events, used through SingletonNoMono&lt;MessageCenter&gt;. A name can have several
/// listeners; they run in the order they were added. RemoveListener matches by delegate equality
/// (same method on the same target), so a new delegate built from the same method group removes
/// the one added before. Run goes over a copy of the list, so listeners may add or remove
/// listeners while it runs. Run on a name without listeners does nothing.
/// </summary>
public class MessageCenter
{
    private Dictionary<string, List<Delegate>> m_dicListener = new Dictionary<string, List<Delegate>>();

    public void AddListener<T>(string evt, CyMessageDelegate<T> listener)
    {
        if (listener == null)
        {
            return;
        }
        List<Delegate> list;
        if (!m_dicListener.TryGetValue(evt, out list))
        {
            list = new List<Delegate>();
            m_dicListener.Add(evt, list);
        }
        list.Add(listener);
    }

    public void RemoveListener<T>(string evt, CyMessageDelegate<T> listener)
    {
        List<Delegate> list;
        if (listener == null || !m_dicListener.TryGetValue(evt, out list))
        {
            return;
        }
        list.Remove(listener);
        if (list.Count == 0)
        {
            m_dicListener.Remove(evt);
        }
    }

    public void Run<T>(string evt, T arg)
    {
        List<Delegate> list;
        if (!m_dicListener.TryGetValue(evt, out list))
        {
            return;
        }
        Delegate[] copy = list.ToArray();
        for (int i = 0; i < copy.Length; i++)
        {
            CyMessageDelegate<T> listener = copy[i] as CyMessageDelegate<T>;
            if (listener == null)
            {
                Debug.LogError("MessageCenter: listener of " + evt + " does not take " + typeof(T).Name);
                continue;
            }
            listener(arg);
        }
    }
}
