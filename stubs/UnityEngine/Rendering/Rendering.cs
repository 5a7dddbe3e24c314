// Stand-in for UnityEngine's rendering objects: renderers, meshes, materials, shaders, textures and sprites; values are stored, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { On }
}

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static Shader Find(string name)
        {
            // Any name gives a shader here, cached so the same name returns the same object; Unity
            // returns null when no shader of that name exists.
            if (!found.TryGetValue(name, out var s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    // Named shader properties of one kind, shared by Material and MaterialPropertyBlock.
    public class ShaderProperties
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal T Get<T>(string name) => values.TryGetValue(name, out var v) && v is T t ? t : default;
        internal void CopyFrom(ShaderProperties o) { foreach (var kv in o.values) values[kv.Key] = kv.Value; }
    }

    public class Material : Object
    {
        internal readonly ShaderProperties props = new ShaderProperties();
        readonly HashSet<string> keywords = new HashSet<string>();
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name; renderQueue = source.renderQueue;
            props.CopyFrom(source.props); keywords.UnionWith(source.keywords);
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetColor(string name, Color value) => props.values[name] = value;
        public Color GetColor(string name) => props.values.TryGetValue(name, out var v) && v is Color c ? c : Color.white;
        public void SetTexture(string name, Texture value) => props.values[name] = value;
        public Texture GetTexture(string name) => props.Get<Texture>(name);
    }

    public class MaterialPropertyBlock
    {
        internal readonly ShaderProperties props = new ShaderProperties();
        public void Clear() => props.values.Clear();
        public void SetColor(string name, Color value) => props.values[name] = value;
        public Color GetColor(string name) => props.Get<Color>(name);
        public void SetFloat(string name, float value) => props.values[name] = value;
        public void SetVector(string name, Vector4 value) => props.values[name] = value;
        public void SetTexture(string name, Texture value) => props.values[name] = value;
        public Texture GetTexture(string name) => props.Get<Texture>(name);
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;
        public virtual int height { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        Color[] pixels = new Color[1];
        Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
        /// <summary>
        /// Apply does nothing in this stub, while Unity uploads the set pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture ? texture.name : "" };
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        internal MaterialPropertyBlock block;
        public Bounds localBounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
        public Material sharedMaterial
        {
            get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
            set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
        }
        // Reading material(s) gives this renderer its own copies, as in Unity.
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Renderer, object> instancedSet = new System.Runtime.CompilerServices.ConditionalWeakTable<Renderer, object>();
        bool instanced { get => instancedSet.TryGetValue(this, out _); set { instancedSet.Remove(this); if (value) instancedSet.Add(this, this); } }
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    instanced = true;
                    var copy = new Material[sharedMaterials.Length];
                    for (int i = 0; i < copy.Length; i++) copy[i] = sharedMaterials[i] ? new Material(sharedMaterials[i]) : null;
                    sharedMaterials = copy;
                }
                return (Material[])sharedMaterials.Clone();
            }
            set { sharedMaterials = value == null ? new Material[0] : (Material[])value.Clone(); instanced = true; }
        }
        public Material material
        {
            get { if (sharedMaterials.Length == 0) sharedMaterials = new[] { new Material((Shader)null) }; var m = materials; return m[0]; }
            set => materials = new[] { value };
        }
        public void GetPropertyBlock(MaterialPropertyBlock properties) { properties.Clear(); if (block != null) properties.props.CopyFrom(block.props); }
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            block = new MaterialPropertyBlock();
            if (properties != null) block.props.CopyFrom(properties.props);
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
    }
}
