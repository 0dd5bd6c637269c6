// Stand-in for Unity's rendering types (Renderer and its kinds, Material, Shader, Texture, Texture2D, RenderTexture, Sprite, Mesh, MeshFilter, Light, Graphics) (engine not available here): they hold their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }

    [System.Flags]
    public enum UVChannelFlags { UV0 = 1, UV1 = 2, UV2 = 4, UV3 = 8 }

    public enum TextureDimension { Unknown = -1, None = 0, Any = 1, Tex2D = 2, Tex3D = 3, Cube = 4, Tex2DArray = 5, CubeArray = 6 }
}

namespace UnityEngine
{
    using UnityEngine.Rendering;

    public enum SpriteDrawMode { Simple, Sliced, Tiled }

    public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }

    public enum MotionVectorGenerationMode { Camera, Object, ForceNoMotion }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2 }

    public enum RenderTextureReadWrite { Default, Linear, sRGB }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public int sortingLayerID;
        public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
        public bool receiveShadows = true;
        public MotionVectorGenerationMode motionVectorGenerationMode;
        private Material[] _materials;
        private bool _instanced;

        public Material[] sharedMaterials
        {
            get => (Material[])Materials.Clone();
            set { _materials = (Material[])value.Clone(); _instanced = false; }
        }

        public Material sharedMaterial
        {
            get => Materials.Length > 0 ? Materials[0] : null;
            set { if (Materials.Length == 0) _materials = new Material[1]; _materials[0] = value; _instanced = false; }
        }

        public Material[] materials
        {
            get
            {
                if (!_instanced)
                {
                    for (int i = 0; i < Materials.Length; i++)
                        if (_materials[i] != null) _materials[i] = new Material(_materials[i]) { name = _materials[i].name + " (Instance)" };
                    _instanced = true;
                }
                return (Material[])_materials.Clone();
            }
            set { sharedMaterials = value; }
        }

        public Material material
        {
            get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
            set { sharedMaterial = value; }
        }

        /// <summary>
        /// This stub returns a zero-size box at the transform's position. In Unity, bounds enclose
        /// what the renderer draws in world space.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        private Material[] Materials => _materials ??= new[] { new Material((Shader)null) { name = "Default-Material" } };
    }

    public class MeshRenderer : Renderer
    {
        public bool castShadows
        {
            get => shadowCastingMode != ShadowCastingMode.Off;
            set => shadowCastingMode = value ? ShadowCastingMode.On : ShadowCastingMode.Off;
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
        public SpriteDrawMode drawMode;

        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Bounds b = sprite.bounds;
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 4; i++)
                {
                    Vector3 p = transform.TransformPoint(new Vector3(i % 2 == 0 ? b.min.x : b.max.x, i < 2 ? b.min.y : b.max.y, 0f));
                    min = Vector3.Min(min, p);
                    max = Vector3.Max(max, p);
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> Loaded = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, float> GlobalFloats = new Dictionary<string, float>();

        // Every shader name is known: each answers with one blank shader of that name.
        public static Shader Find(string name)
        {
            // Unity returns null when no shader has the name; this stub never does.
            if (!Loaded.TryGetValue(name, out Shader s)) Loaded[name] = s = new Shader { name = name };
            return s;
        }

        public static void SetGlobalFloat(string name, float value) => GlobalFloats[name] = value;
    }

    public class Material : Object
    {
        public Shader shader;
        public int renderQueue = -1;
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
        private readonly Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            _colors = new Dictionary<string, Color>(source._colors);
            _floats = new Dictionary<string, float>(source._floats);
            _offsets = new Dictionary<string, Vector2>(source._offsets);
            _scales = new Dictionary<string, Vector2>(source._scales);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        public void SetColor(string name, Color value) => _colors[name] = value;
        public Color GetColor(string name) => _colors.TryGetValue(name, out Color c) ? c : Color.white;
        public void SetFloat(string name, float value) => _floats[name] = value;
        public float GetFloat(string name) => _floats.TryGetValue(name, out float f) ? f : 0f;
        public void SetTextureOffset(string name, Vector2 value) => _offsets[name] = value;
        public void SetTextureScale(string name, Vector2 value) => _scales[name] = value;
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    // Holds its pixels; Apply has nothing to upload.
    public class Texture2D : Texture
    {
        private readonly Color[] _pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// Unlike Unity, this stub ignores format and mipChain and keeps pixels as Color values
        /// whatever format is asked for.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) _pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y) => _pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];

        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public TextureDimension dimension = TextureDimension.Tex2D;
        public bool useMipMap;

        /// <summary>
        /// This stub ignores depth, format and readWrite, whereas Unity builds the texture with
        /// them.
        /// </summary>
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
        }

        public Bounds bounds => new Bounds(new Vector3((rect.width * 0.5f - pivot.x) / pixelsPerUnit, (rect.height * 0.5f - pivot.y) / pixelsPerUnit, 0f),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public int subMeshCount = 1;

        /// <summary>
        /// This does nothing in this stub; Unity computes vertex normals from the triangles.
        /// </summary>
        public void RecalculateNormals() { }

        /// <summary>
        /// Unlike Unity, only vertices are merged here: triangles, UVs and subMeshIndex are not
        /// combined, and useMatrices is ignored.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            var verts = new List<Vector3>();
            foreach (CombineInstance c in combine)
                if (c.mesh != null) verts.AddRange(c.mesh.vertices);
            vertices = verts.ToArray();
            subMeshCount = mergeSubMeshes ? 1 : combine.Length;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            // This returns the shared mesh itself, made if null. Unity instead returns a copy the
            // first time a shared mesh is read this way.
            get => sharedMesh ??= new Mesh();
            set => sharedMesh = value;
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float range = 10f;
        public float intensity = 1f;
    }

    public static class Graphics
    {
        /// <summary>
        /// This copies nothing in this stub; Unity draws the source into dest.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
    }
}
