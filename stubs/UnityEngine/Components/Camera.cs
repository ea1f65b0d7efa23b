// Stand-in for UnityEngine.Camera (not Unity): projection state and a plain perspective/orthographic projection; nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }

        // As in Unity: the first enabled camera whose GameObject is tagged "MainCamera".
        public static Camera main
        {
            get
            {
                List<Camera> live = Engine.Live<Camera>();
                foreach (Camera c in live)
                {
                    if (c.gameObject.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        // Half extents of the view at distance 1 (perspective) or in world units (orthographic).
        private void HalfExtents(out float halfW, out float halfH)
        {
            if (orthographic)
            {
                halfH = orthographicSize;
            }
            else
            {
                halfH = (float)System.Math.Tan(fieldOfView * 0.5f * System.Math.PI / 180.0);
            }
            halfW = halfH * aspect;
        }

        // World point to camera space: camera looks along its local +z, scale ignored as in Unity's view matrix.
        private Vector3 ToCameraSpace(Vector3 world)
        {
            Quaternion r = transform.rotation;
            Quaternion inv = new Quaternion(-r.x, -r.y, -r.z, r.w);
            return inv * (world - transform.position);
        }

        // Screen: pixels from the bottom left, z = distance along the camera's forward axis.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = ToCameraSpace(position);
            float halfW, halfH;
            HalfExtents(out halfW, out halfH);
            float scale = orthographic ? 1f : p.z;
            if (scale == 0f)
            {
                scale = 1e-6f;
            }
            float nx = p.x / (scale * halfW);
            float ny = p.y / (scale * halfH);
            return new Vector3(nx * 0.5f + 0.5f, ny * 0.5f + 0.5f, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfW, halfH;
            HalfExtents(out halfW, out halfH);
            float scale = orthographic ? 1f : position.z;
            Vector3 local = new Vector3((position.x * 2f - 1f) * halfW * scale, (position.y * 2f - 1f) * halfH * scale, position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
