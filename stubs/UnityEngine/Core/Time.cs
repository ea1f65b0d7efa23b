// Stand-in for UnityEngine.Time and UnityEngine.Input (not Unity): the host feeds the frame time and the keys.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        static float s_Unscaled;
        internal static bool m_InFixed;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        public static float deltaTime
        {
            // The host's frame time is used as given, scaled by timeScale; Unity also caps
            // deltaTime at Time.maximumDeltaTime, which this stub does not.
            get { return m_InFixed ? fixedDeltaTime : s_Unscaled * timeScale; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_Unscaled; }
        }

        internal static void BeginFrame(float dt)
        {
            s_Unscaled = dt;
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Want = new HashSet<KeyCode>();

        /// <summary>The host's side (not Unity API): the key is held from the next frame on until released.</summary>
        public static void SetKeyHeld(KeyCode key, bool held)
        {
            if (held) s_Want.Add(key);
            else s_Want.Remove(key);
        }

        internal static void BeginFrame()
        {
            foreach (KeyCode k in s_Want)
            {
                if (s_Held.Add(k)) s_Down.Add(k);
            }
            foreach (KeyCode k in new List<KeyCode>(s_Held))
            {
                if (!s_Want.Contains(k)) s_Held.Remove(k);
            }
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
        }

        public static bool GetKey(KeyCode key)
        {
            return s_Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }
    }

    public enum KeyCode
    {
        Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
    }
}
