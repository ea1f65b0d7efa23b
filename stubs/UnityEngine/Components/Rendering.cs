// Stand-in for UnityEngine renderers, meshes, materials and textures (not Unity): state only, nothing is drawn.
// Renderer.material gives the renderer its own copy of its material on first access, as Unity does; a renderer with no
// material (a blank placeholder) gets a blank one.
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

        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
        }

        public Texture mainTexture { get; set; }

        // Nothing is drawn, so shader properties are not kept.
        public void SetColor(string name, Color value)
        {
        }

        public void SetFloat(string name, float value)
        {
        }
    }

    public class Texture : Object
    {
        protected Texture()
        {
        }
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
