// Stand-in for the legacy UnityEngine.Animation, AnimationState, AnimationClip and WrapMode (not Unity). Clips are not
// written: each name gets, on first use, a blank placeholder clip of ClipLength (1 s) at 30 frames per second.
// "Idle", "Run" and "Walk" loop; every other clip plays once. Once a frame (after LateUpdate) a playing state's time
// advances by deltaTime * speed: a looping state's time keeps growing (normalizedTime passes 1); a once clip stops at its
// end (or below 0 when played backwards) and rewinds, and the object then gets
// SendMessage("OnAnimationFinished", clipName, DontRequireReceiver): this is how the stand-in fires the clip's end event
// (Unity would call an animation event placed on the clip, e.g. for the damage numbers' AnimationCallback).
// Play(name) stops (and rewinds) the other clips and does not rewind a clip that is already playing; Stop() stops and
// rewinds all; CrossFade is Play without the blend; Play() plays the default clip, a placeholder named "Default".
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2
    }

    public sealed class AnimationClip : Object
    {
        internal const float ClipLength = 1f;

        public float frameRate { get; } = 30f;

        public float length
        {
            get { return ClipLength; }
        }
    }

    public sealed class AnimationState
    {
        internal bool m_Playing;
        readonly string m_Name;
        readonly AnimationClip m_Clip;

        internal AnimationState(string name)
        {
            m_Name = name;
            m_Clip = new AnimationClip();
            m_Clip.name = name;
            wrapMode = name == "Idle" || name == "Run" || name == "Walk" ? WrapMode.Loop : WrapMode.Once;
        }

        public string name
        {
            get { return m_Name; }
        }

        public AnimationClip clip
        {
            get { return m_Clip; }
        }

        public WrapMode wrapMode { get; set; }

        public float time { get; set; }

        public float speed { get; set; } = 1f;

        public float length
        {
            get { return m_Clip.length; }
        }

        public float normalizedTime
        {
            get { return time / length; }
        }
    }

    public sealed class Animation : Behaviour
    {
        // Not copied by Instantiate (only values and Object references are), so a copy starts with no clip playing.
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!m_States.TryGetValue(name, out s))
                {
                    s = new AnimationState(name);
                    m_States[name] = s;
                }
                return s;
            }
        }

        public bool Play()
        {
            return Play("Default");
        }

        public bool Play(string animation)
        {
            AnimationState target = this[animation];
            foreach (AnimationState s in m_States.Values)
            {
                if (s != target && s.m_Playing) Halt(s);
            }
            target.m_Playing = true;
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void Stop()
        {
            foreach (AnimationState s in m_States.Values) Halt(s);
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in m_States.Values)
                {
                    if (s.m_Playing) return true;
                }
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s;
            return m_States.TryGetValue(name, out s) && s.m_Playing;
        }

        static void Halt(AnimationState s)
        {
            s.m_Playing = false;
            s.time = 0f;
        }

        protected internal override void EngineUpdate(float dt)
        {
            foreach (AnimationState s in new List<AnimationState>(m_States.Values))
            {
                if (!s.m_Playing) continue;
                s.time += dt * s.speed;
                if (s.wrapMode == WrapMode.Loop || (s.time < s.length && s.time >= 0f)) continue;
                Halt(s);
                gameObject.SendMessage("OnAnimationFinished", s.name, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
