// Stand-in for UnityEngine renderers, meshes, materials and textures (not Unity): state only, nothing is drawn.
// Renderer.material gives the renderer its own copy of its material on first access, as Unity does; a renderer with no
// material (a blank placeholder) gets a blank one.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_Material;

        public Material material
        {
            get
            {
                if (m_Material == null || m_Material.m_Owner != this)
                {
                    m_Material = m_Material == null ? new Material { name = "Default-Material" } : new Material(m_Material);
                    m_Material.name += " (Instance)";
                    m_Material.m_Owner = this;
                }
                return m_Material;
            }
        }

        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;

        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null) m_Mesh = new Mesh();
                return m_Mesh;
            }
            set { m_Mesh = value; }
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];

        public Vector2[] uv { get; set; } = new Vector2[0];

        public int[] triangles { get; set; } = new int[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            uv = new Vector2[0];
            triangles = new int[0];
        }
    }

    public class Material : Object
    {
        internal Renderer m_Owner;
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            foreach (var p in source.m_Colors) m_Colors[p.Key] = p.Value;
            foreach (var p in source.m_Floats) m_Floats[p.Key] = p.Value;
        }

        public Texture mainTexture { get; set; }

        public void SetColor(string name, Color value)
        {
            m_Colors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color c;
            return m_Colors.TryGetValue(name, out c) ? c : default(Color);
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float f;
            return m_Floats.TryGetValue(name, out f) ? f : 0f;
        }
    }

    public class Texture : Object
    {
        protected Texture()
        {
        }

        public int width { get; set; }

        public int height { get; set; }
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0
    }

    // Nothing is rendered: Create always succeeds and Release has nothing to free.
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }

        public bool Create()
        {
            return true;
        }

        public void Release()
        {
        }
    }
}
