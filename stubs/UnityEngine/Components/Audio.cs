// Stand-in for UnityEngine.AudioSource and AudioClip (not Unity): playback state only, nothing is heard.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        // Clips are blank placeholders of a fixed length.
        public float length { get; } = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        private bool m_Playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float time { get; set; }

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            m_Playing = true;
            time = 0f;
        }

        public void Stop()
        {
            m_Playing = false;
            time = 0f;
        }

        // Audio runs on real time (not timeScale); a clip that does not loop stops at its end.
        protected internal override void EngineUpdate(float dt)
        {
            if (!isPlaying || clip == null)
            {
                return;
            }
            time += Time.unscaledDeltaTime;
            if (time >= clip.length)
            {
                if (loop && clip.length > 0f)
                {
                    time %= clip.length;
                }
                else
                {
                    Stop();
                }
            }
        }
    }
}
