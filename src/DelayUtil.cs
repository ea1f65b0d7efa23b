using System.Collections.Generic;

/// <summary>
/// Runs a callback once after a delay in game seconds (scaled time, so it waits while the game is
/// paused). Ticked every frame by GameSceneManager.DataUpdate.
/// </summary>
public class DelayUtil
{
    public delegate void DelayCallback(params object[] args);

    private class DelayItem
    {
        public float time;
        public DelayCallback callback;
        public object[] args;
    }

    private static DelayUtil s_Instance;

    public static DelayUtil Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new DelayUtil();
            }
            return s_Instance;
        }
    }

    private List<DelayItem> m_lstItem = new List<DelayItem>();

    public void Add(float delay, DelayCallback callback, params object[] args)
    {
        DelayItem item = new DelayItem();
        item.time = delay;
        item.callback = callback;
        item.args = args;
        m_lstItem.Add(item);
    }

    /// <summary>
    /// Callbacks whose time is up run in the order they were added; a callback may add new
    /// delays, which wait at least until the next tick.
    /// </summary>
    public void DataUpdate(float deltaTime)
    {
        if (m_lstItem.Count == 0)
        {
            return;
        }
        List<DelayItem> due = new List<DelayItem>();
        for (int i = m_lstItem.Count - 1; i >= 0; i--)
        {
            m_lstItem[i].time -= deltaTime;
            if (m_lstItem[i].time <= 0f)
            {
                due.Insert(0, m_lstItem[i]);
                m_lstItem.RemoveAt(i);
            }
        }
        for (int i = 0; i < due.Count; i++)
        {
            due[i].callback(due[i].args);
        }
    }
}
