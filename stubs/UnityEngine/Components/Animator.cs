// Stand-in for UnityEngine.Animator, AnimatorStateInfo and StateMachineBehaviour (not Unity). The controller asset is not
// written, so the Animator is a plain state machine on layer 0 with the graph Player.cs and the *CallBack classes assume:
// - A trigger is held until a transition takes it (as in Unity); transitions are taken in the animator's update, once a
//   frame after LateUpdate, at most one per update.
// - "XTrigger" goes to state "X" from any state, with these names mapped: RunTrigger and MoveTrigger → Run,
//   ContinueAtkNTrigger → AttackN, Skill1OverTrigger → Skill1Back (so IdleTrigger → Idle, AttackNTrigger → AttackN,
//   Skill1Trigger → Skill1, Skill2Trigger → Skill2, Skill3Trigger → Skill3, LoseTrigger → Lose).
// - ContinueAtkNTrigger (the queued combo hit) is taken only when an attack state Attack1..3 reaches its end;
//   Skill1OverTrigger is taken only in Skill1.
// - Idle, Run and Skill1 loop (stay until a trigger); Lose (death) stays; every other state lasts ClipLength seconds at
//   speed 1 and then goes on: Skill3 → Skill3Back, the rest → Idle. A trigger to the current looping state changes
//   nothing; to the current non-looping state it restarts it.
// - Each change calls OnStateEnter of the new state, then OnStateExit of the old one (Unity's order in a blended
//   transition), on the project's StateMachineBehaviour class named "<State>CallBack"; a "...Back" state uses its
//   skill's class (Skill1Back → Skill1CallBack, as if both sat on one sub-state machine). States with no such class have
//   no callback. One instance per Animator and class. The entry state Idle is entered on the first update.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        readonly string m_Name;
        readonly float m_NormalizedTime;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            m_Name = name;
            m_NormalizedTime = normalizedTime;
        }

        public bool IsName(string name)
        {
            return name == m_Name || name == "Base Layer." + m_Name;
        }

        // Whole part: loops done (it grows past 1 in a looping state).
        public float normalizedTime
        {
            get { return m_NormalizedTime; }
        }
    }

    public class Animator : Behaviour
    {
        internal const float ClipLength = 0.5f;

        static readonly Dictionary<string, Type> s_BehaviourTypes = new Dictionary<string, Type>();

        // Play state lives in a plain object, so an Instantiate copy (values and Object references only) starts afresh.
        class Runtime
        {
            public string state = "Idle";
            public float time;
            public bool entered;
            public readonly List<string> triggers = new List<string>();
            public readonly Dictionary<Type, StateMachineBehaviour> behaviours = new Dictionary<Type, StateMachineBehaviour>();
        }

        readonly Runtime m_Run = new Runtime();

        public float speed { get; set; } = 1f;

        public void SetTrigger(string name)
        {
            if (!m_Run.triggers.Contains(name)) m_Run.triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            m_Run.triggers.Remove(name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return Info(m_Run.state, m_Run.time);
        }

        protected internal override void EngineUpdate(float dt)
        {
            Runtime r = m_Run;
            if (!r.entered)
            {
                r.entered = true;
                Callback(r.state, true, Info(r.state, 0f));
            }
            for (int i = 0; i < r.triggers.Count; i++)
            {
                string target = TakenNow(r.triggers[i]);
                if (target == null) continue;
                r.triggers.RemoveAt(i);
                if (target != r.state || !Loops(target)) ChangeState(target);
                return;
            }
            r.time += dt * speed;
            if (Loops(r.state) || r.state == "Lose" || r.time < ClipLength) return;
            string next = r.state == "Skill3" ? "Skill3Back" : "Idle";
            if (r.state.StartsWith("Attack"))
            {
                string queued = r.triggers.Find(t => t.StartsWith("ContinueAtk"));
                if (queued != null)
                {
                    r.triggers.Remove(queued);
                    next = StateOf(queued);
                }
            }
            ChangeState(next);
        }

        static bool Loops(string state)
        {
            return state == "Idle" || state == "Run" || state == "Skill1";
        }

        static string StateOf(string trigger)
        {
            string s = trigger.EndsWith("Trigger") ? trigger.Substring(0, trigger.Length - "Trigger".Length) : trigger;
            if (s == "Run" || s == "Move") return "Run";
            if (s == "Skill1Over") return "Skill1Back";
            if (s.StartsWith("ContinueAtk")) return "Attack" + s.Substring("ContinueAtk".Length);
            return s;
        }

        // The state a held trigger leads to in this update, or null while it waits.
        string TakenNow(string trigger)
        {
            if (trigger.StartsWith("ContinueAtk")) return null;
            string s = StateOf(trigger);
            if (s == "Skill1Back" && m_Run.state != "Skill1") return null;
            return s;
        }

        AnimatorStateInfo Info(string state, float time)
        {
            return new AnimatorStateInfo(state, time / ClipLength);
        }

        void ChangeState(string next)
        {
            string old = m_Run.state;
            float oldTime = m_Run.time;
            m_Run.state = next;
            m_Run.time = 0f;
            Callback(next, true, Info(next, 0f));
            Callback(old, false, Info(old, oldTime));
        }

        void Callback(string state, bool enter, AnimatorStateInfo info)
        {
            Type type = BehaviourType((state.EndsWith("Back") ? state.Substring(0, state.Length - 4) : state) + "CallBack");
            if (type == null) return;
            StateMachineBehaviour b;
            if (!m_Run.behaviours.TryGetValue(type, out b))
            {
                b = (StateMachineBehaviour)Activator.CreateInstance(type, true);
                m_Run.behaviours[type] = b;
            }
            try
            {
                if (enter) b.OnStateEnter(this, info, 0);
                else b.OnStateExit(this, info, 0);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        static Type BehaviourType(string name)
        {
            Type found;
            if (s_BehaviourTypes.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && t.Name == name && !t.IsAbstract && typeof(StateMachineBehaviour).IsAssignableFrom(t))
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null) break;
            }
            s_BehaviourTypes[name] = found;
            return found;
        }
    }
}
