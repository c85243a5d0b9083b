// Stand-in for the Unity engine: the renderer, mesh, material, texture and text components, which
// hold what would be drawn. Nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material shared;
        private bool ownsMaterial;

        public Material sharedMaterial
        {
            get => shared;
            set { shared = value; ownsMaterial = false; }
        }

        /// Reading it gives the renderer its own copy of the shared material, once, as in Unity.
        public Material material
        {
            get
            {
                if (!ownsMaterial && shared != null) shared = new Material(shared);
                ownsMaterial = true;
                return shared;
            }
            set { shared = value; ownsMaterial = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public int[] triangles;
    }

    public class Shader : Object
    {
        /// <summary>
        /// A new shader is always returned under any name, unlike Unity, which gives null for a
        /// shader it can't find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            color = source.color;
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public enum TextAnchor { UpperCenter, LowerCenter }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public TextAnchor anchor;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1f, 0f, 0f);
        public static Color white => new Color(1f, 1f, 1f);
    }
}
