// Stand-in for UnityEngine.ParticleSystem (not Unity): play state and the legacy settings the project reads, with the
// defaults of a new system in Unity (looping, duration and start lifetime 5 s, no delay, emission on, playing on
// awake); nothing is simulated or drawn. Simulate leaves the system paused, as in Unity.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        internal bool m_EmissionEnabled = true;
        float m_Duration = 5f;

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system)
            {
                m_System = system;
            }

            public bool enabled
            {
                get { return m_System.m_EmissionEnabled; }
                set { m_System.m_EmissionEnabled = value; }
            }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public bool loop { get; set; } = true;

        public float startDelay { get; set; }

        public float startLifetime { get; set; } = 5f;

        public float duration
        {
            get { return m_Duration; }
        }

        public bool isPlaying { get; private set; } = true;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            isPlaying = false;
        }
    }
}
