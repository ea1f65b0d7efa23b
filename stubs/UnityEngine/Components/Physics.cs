// Stand-in for UnityEngine physics (not Unity): Collider, BoxCollider, SphereCollider, CharacterController, Physics, LayerMask.
// Shapes are world boxes (axis-aligned: a rotated box counts as the box around its corners) and spheres; a
// CharacterController is an upright capsule tested as its box; Move sweeps that box. Physics.Step
// (after each FixedUpdate) sends OnTriggerEnter/Stay/Exit for touching pairs where one side is a trigger.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        // World axis-aligned box of the shape.
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        // A sphere shape answers its world center and radius.
        internal virtual bool GetSphere(out Vector3 center, out float radius)
        {
            center = Vector3.zero;
            radius = 0f;
            return false;
        }

        internal bool Touches(Bounds box)
        {
            Vector3 c;
            float r;
            if (GetSphere(out c, out r)) return (box.ClosestPoint(c) - c).sqrMagnitude <= r * r;
            return bounds.Intersects(box);
        }

        internal bool Touches(Collider other)
        {
            Vector3 c1, c2;
            float r1, r2;
            bool s1 = GetSphere(out c1, out r1), s2 = other.GetSphere(out c2, out r2);
            if (s1 && s2) return (c1 - c2).sqrMagnitude <= (r1 + r2) * (r1 + r2);
            return s1 ? Touches(other.bounds) : other.Touches(bounds);
        }

        internal static float MaxAbs(float a, float b)
        {
            return Mathf.Max(Mathf.Abs(a), Mathf.Abs(b));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get { return Physics.BoxAround(transform.TransformPoint, center, size * 0.5f); }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 c;
                float r;
                GetSphere(out c, out r);
                return new Bounds(c, Vector3.one * (2f * r));
            }
        }

        internal override bool GetSphere(out Vector3 c, out float r)
        {
            Vector3 s = transform.lossyScale;
            c = transform.TransformPoint(center);
            r = radius * Mathf.Max(Mathf.Abs(s.x), MaxAbs(s.y, s.z));
            return true;
        }
    }

    // Unity's CharacterController counts as a non-trigger collider; its capsule stays upright whatever the rotation.
    public class CharacterController : Collider
    {
        public Vector3 center { get; }

        public float radius { get; } = 0.5f;

        public float height { get; } = 2f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * MaxAbs(s.x, s.z);
                float h = Mathf.Max(height * Mathf.Abs(s.y), 2f * r);
                return new Bounds(transform.position + Vector3.Scale(center, s), new Vector3(2f * r, h, 2f * r));
            }
        }

        // As Unity's: stops at the face of an enabled non-trigger collider in its way, axis by axis, so it slides along
        // it; one it already stands in does not hold it. Controllers pass one another: the project's landed drops join
        // the layer "Character" (PropParabola) to be walked through, so its physics settings let characters pass.
        // A disabled controller or one on an inactive object does not move.
        public void Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy) return;
            float[] step = { motion.x, motion.y, motion.z };
            for (int k = 0; k < 3; k++)
            {
                if (step[k] == 0f) continue;
                float sign = step[k] > 0f ? 1f : -1f, reach = Mathf.Abs(step[k]);
                Bounds me = bounds;
                foreach (Collider c in Engine.Live<Collider>())
                {
                    if (!c.enabled || c.isTrigger || c is CharacterController || c.gameObject == gameObject) continue;
                    Bounds it = c.bounds;
                    float gap = sign > 0f ? Axis(it.min, k) - Axis(me.max, k) : Axis(me.min, k) - Axis(it.max, k);
                    if (gap > -Skin && Across(me, it, (k + 1) % 3) && Across(me, it, (k + 2) % 3)) reach = Mathf.Min(reach, Mathf.Max(gap, 0f));
                }
                Vector3 along = k == 0 ? Vector3.right : k == 1 ? Vector3.up : Vector3.forward;
                transform.position = transform.position + along * (sign * reach);
            }
        }

        const float Skin = 0.0001f;

        static float Axis(Vector3 v, int k)
        {
            return k == 0 ? v.x : k == 1 ? v.y : v.z;
        }

        // The two boxes overlap on axis k by more than the skin.
        static bool Across(Bounds a, Bounds b, int k)
        {
            return Axis(a.min, k) < Axis(b.max, k) - Skin && Axis(a.max, k) > Axis(b.min, k) + Skin;
        }
    }

    public struct LayerMask
    {
        // Unity's builtin layers; "Character" (8, the first user layer) is the project's, asked for by PropParabola.
        // The project also uses layers 9 (monsters) and 10 (barriers) by mask only; their names are not known.
        static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Character" };

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return Array.IndexOf(s_Names, layerName);
        }
    }

    public static class Physics
    {
        // Pairs touching after the last step, keyed by both instance ids.
        static Dictionary<long, Collider[]> s_Touching = new Dictionary<long, Collider[]>();

        // Triggers are included, as with Unity's default queriesHitTriggers.
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask)
        {
            Bounds box = BoxAround(p => center + orientation * p, Vector3.zero, halfExtents);
            var hits = new List<Collider>();
            foreach (Collider c in Engine.Live<Collider>())
            {
                if (c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0 && c.Touches(box)) hits.Add(c);
            }
            return hits.ToArray();
        }

        // The axis-aligned world box around the 8 corners of a local box.
        internal static Bounds BoxAround(Func<Vector3, Vector3> toWorld, Vector3 center, Vector3 half)
        {
            Bounds b = new Bounds(toWorld(center - half), Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) != 0 ? half.x : -half.x, (i & 2) != 0 ? half.y : -half.y, (i & 4) != 0 ? half.z : -half.z);
                b.Encapsulate(toWorld(center + corner));
            }
            return b;
        }

        // Called by the engine after each FixedUpdate step. Colliders on the same object never pair.
        internal static void Step()
        {
            List<Collider> live = Engine.Live<Collider>().FindAll(c => c.enabled);
            var now = new Dictionary<long, Collider[]>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !a.Touches(b)) continue;
                    now[Key(a, b)] = new[] { a, b };
                }
            }
            Dictionary<long, Collider[]> before = s_Touching;
            s_Touching = now;
            foreach (var pair in before)
            {
                if (!now.ContainsKey(pair.Key)) Send(pair.Value, "OnTriggerExit");
            }
            foreach (var pair in now)
            {
                Send(pair.Value, before.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter");
            }
        }

        static long Key(Collider a, Collider b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
        }

        // Each side's object gets the other collider; destroyed or inactive sides are skipped.
        static void Send(Collider[] pair, string message)
        {
            for (int k = 0; k < 2; k++)
            {
                Collider self = pair[k];
                if (self != null && self.gameObject.activeInHierarchy)
                {
                    self.gameObject.SendMessage(message, pair[1 - k], SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
