// Stand-in for UnityEngine.ParticleSystem (not Unity): the legacy settings the project reads, with the defaults of a
// new system in Unity (looping, duration and start lifetime 5 s, no delay, emission on); nothing is simulated or drawn,
// so Play, Stop and Simulate change nothing.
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
            }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public bool loop { get; } = true;

        public float startDelay { get; }

        public float startLifetime { get; } = 5f;

        public float duration
        {
            get { return m_Duration; }
        }

        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
        }
    }
}
