// Stand-in for Unity's coroutines and yield instructions (not Unity): resumed once a frame after Update,
// WaitForSeconds in scaled time, WaitForEndOfFrame at the frame's end, nested IEnumerator/Coroutine/AsyncOperation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        float m_WaitLeft;
        int m_StartFrame;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Root = routine;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
        }

        internal void Tick(bool endOfFrame)
        {
            if (m_Done) return;
            if (m_Wait is WaitForEndOfFrame)
            {
                if (endOfFrame) Step();
                return;
            }
            if (endOfFrame || Engine.FrameCount == m_StartFrame) return;
            if (m_Wait is WaitForSeconds)
            {
                m_WaitLeft -= Time.deltaTime;
                if (m_WaitLeft > 0f) return;
            }
            else if (m_Wait is Coroutine)
            {
                if (!((Coroutine)m_Wait).m_Done) return;
            }
            else if (m_Wait is AsyncOperation)
            {
                if (!((AsyncOperation)m_Wait).isDone) return;
            }
            Step();
        }

        // Runs the routine until its next yield.
        internal void Step()
        {
            m_Wait = null;
            m_StartFrame = Engine.FrameCount;
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    m_Stack.Push((IEnumerator)y);
                    continue;
                }
                m_Wait = y;
                if (y is WaitForSeconds) m_WaitLeft = ((WaitForSeconds)y).m_Seconds;
                return;
            }
        }
    }
}
