// Stand-in for UnityEngine.Vector2 (not Unity): 2D vector with Unity's approximate ==.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public const float kEpsilon = 1e-5f;
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public static Vector2 up { get { return new Vector2(0f, 1f); } }
        public static Vector2 down { get { return new Vector2(0f, -1f); } }
        public static Vector2 right { get { return new Vector2(1f, 0f); } }
        public static Vector2 left { get { return new Vector2(-1f, 0f); } }

        public float sqrMagnitude { get { return x * x + y * y; } }

        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

        public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < kEpsilon * kEpsilon; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }

        public override bool Equals(object other)
        {
            return other is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
        }

        /// <summary>
        /// HashCode.Combine is seeded anew in each process, so this hash differs between runs,
        /// unlike Unity's hash, which depends only on the float bits.
        /// </summary>
        public override int GetHashCode() { return HashCode.Combine(x, y); }

        public override string ToString()
        {
            return "(" + Vector3.Fmt(x) + ", " + Vector3.Fmt(y) + ")";
        }
    }
}
