// Stand-in for UnityEngine.Vector4 (not Unity): four floats, used for matrix rows.
using System;

namespace UnityEngine
{
    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }

        /// <summary>
        /// Read-only here. Unity's Vector4 indexer can also be assigned.
        /// </summary>
        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    case 3: return w;
                    default: throw new IndexOutOfRangeException("Invalid Vector4 index!");
                }
            }
        }

        public override string ToString()
        {
            return "(" + Vector3.Fmt(x) + ", " + Vector3.Fmt(y) + ", " + Vector3.Fmt(z) + ", " + Vector3.Fmt(w) + ")";
        }
    }
}
