// Stand-in for the engine's materials, shaders, renderers, lights, cameras, render settings and gizmos:
// plain state that nothing draws. Materials keep the values set on them; a Texture2D keeps its pixels,
// encoded and decoded with ImageSharp.
using System.Collections.Generic;
using System.IO;
using ImageSharpImage = SixLabors.ImageSharp.Image;
using Rgba32 = SixLabors.ImageSharp.PixelFormats.Rgba32;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader.name;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            vectors = new Dictionary<string, Vector4>(source.vectors);
        }

        internal Material() { }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0f; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 o) ? o : Vector2.zero; }
        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
        public Vector4 GetVector(string name) { return vectors.TryGetValue(name, out Vector4 v) ? v : new Vector4(); }
        public void SetVector(string name, Vector4 value) { vectors[name] = value; }

        internal override Object CloneAsset() { return new Material(this); }
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        [System.NonSerialized] Material instance;

        public bool enabled = true;
        public bool isPartOfStaticBatch { get; internal set; }
        public UnityEngine.Rendering.ShadowCastingMode shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        public bool receiveShadows = true;

        /// <summary>A copy of the renderer's materials, as in the engine: a change takes effect when assigned back.</summary>
        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = (Material[])value.Clone(); instance = null; }
        }

        /// <summary>The first material.</summary>
        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set
            {
                if (shared.Length == 0) shared = new Material[1];
                shared[0] = value;
                instance = null;
            }
        }

        /// <summary>This renderer's own copy of its shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (instance == null) instance = sharedMaterial == null ? new Material() : new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                return instance;
            }
            set
            {
                sharedMaterial = value;
                instance = value;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Shader : Object { }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientSkyColor;
    }

    public static class StaticBatchingUtility
    {
        /// <summary>The active renderers under the root become part of one static batch.</summary>
        public static void Combine(GameObject staticBatchRoot)
        {
            foreach (Renderer r in staticBatchRoot.GetComponentsInChildren<Renderer>()) r.isPartOfStaticBatch = true;
        }
    }

    public static class Graphics
    {
        /// <summary>Draws nothing; as in the engine, the destination becomes the active render target.</summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { RenderTexture.active = dest; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Always 50 in this stub, unlike Unity, which reports the shader level of the actual
        /// graphics device.
        /// </summary>
        public static int graphicsShaderLevel { get { return 50; } }
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { RGB24 }

    /// <summary>Pixels row by row from the bottom left, as the engine keeps them; image files run from the top.</summary>
    public class Texture2D : Texture
    {
        Color[] pixels = new Color[0];

        /// <summary>
        /// The format and mip chain are ignored, so every pixel keeps all four channels. Alpha
        /// written to an RGB24 texture reads back as written, whereas Unity's RGB24 has no alpha
        /// channel and reads back 1.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { Resize(width, height); }

        void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }

        public Color32[] GetPixels32() { return System.Array.ConvertAll(pixels, c => (Color32)c); }

        /// <summary>
        /// Out-of-range coordinates are always clamped to the edge here. Unity clamps or wraps them
        /// according to the texture's wrapMode, which repeats for a new texture.
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && x < width && y >= 0 && y < height) pixels[y * width + x] = color;
        }

        /// <summary>The colour at (u, v) from 0 to 1, blended from the four nearest pixels.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
            Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), x - x0);
            Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), x - x0);
            return Color.Lerp(bottom, top, y - y0);
        }

        /// <summary>Reads the active render texture, else the screen, into the texture; both show nothing here.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int w = RenderTexture.active != null ? RenderTexture.active.width : Screen.width;
            int h = RenderTexture.active != null ? RenderTexture.active.height : Screen.height;
            for (int y = (int)source.y; y < (int)(source.y + source.height) && y < h; y++)
                for (int x = (int)source.x; x < (int)(source.x + source.width) && x < w; x++)
                    SetPixel(destX + x - (int)source.x, destY + y - (int)source.y, Color.black);
        }

        /// <summary>
        /// Does nothing in this stub, because SetPixel already writes the only copy of the pixels.
        /// In Unity, Apply uploads pending pixel changes to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>
        /// Leaves the pixels and format unchanged, whereas Unity converts the texture to a
        /// compressed format.
        /// </summary>
        public void Compress(bool highQuality) { }

        public byte[] EncodeToPNG() { return Encode(new SixLabors.ImageSharp.Formats.Png.PngEncoder()); }

        public byte[] EncodeToJPG(int quality) { return Encode(new SixLabors.ImageSharp.Formats.Jpeg.JpegEncoder { Quality = quality }); }

        byte[] Encode(SixLabors.ImageSharp.Formats.IImageEncoder encoder)
        {
            using (SixLabors.ImageSharp.Image<Rgba32> image = new SixLabors.ImageSharp.Image<Rgba32>(width, height))
            {
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        Color c = GetPixel(x, height - 1 - y);
                        image[x, y] = new Rgba32(c.r, c.g, c.b, c.a);
                    }
                MemoryStream stream = new MemoryStream();
                image.Save(stream, encoder);
                return stream.ToArray();
            }
        }

        /// <summary>Takes the size and pixels of a PNG or JPG file; false if the data is no image.</summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                using (SixLabors.ImageSharp.Image<Rgba32> image = ImageSharpImage.Load<Rgba32>(data))
                {
                    Resize(image.Width, image.Height);
                    for (int y = 0; y < height; y++)
                        for (int x = 0; x < width; x++)
                        {
                            Rgba32 p = image[x, height - 1 - y];
                            pixels[y * width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
                        }
                }
                return true;
            }
            catch (SixLabors.ImageSharp.UnknownImageFormatException) { return false; }
        }
    }

    public class RenderTexture : Texture
    {
        /// <summary>What ReadPixels reads instead of the screen.</summary>
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Mesh : Object
    {
        /// <summary>
        /// A plain field, so reading it gives the same array and writing its elements changes the
        /// mesh. Unity's getter returns a copy instead.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
    }

    public class MeshFilter : Component
    {
        /// <summary>
        /// Two separate fields in this stub: reading mesh does not copy sharedMesh. In Unity,
        /// reading mesh instantiates a copy of the shared mesh and assigns it.
        /// </summary>
        public Mesh mesh;
        public Mesh sharedMesh;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float startSpeed = 5f;
        public float startSize = 1f;
        public float emissionRate = 10f;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>No particles live on here: the system is alive while it plays.</summary>
        public bool IsAlive() { return isPlaying; }
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;
        public float[] layerCullDistances = new float[32];
        public RenderTexture targetTexture;

        /// <summary>
        /// Gives any camera that FindObjectOfType returns, whatever its tag. Unity's Camera.main is
        /// the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        /// <summary>Draws nothing: the target texture stays as it is.</summary>
        public void Render() { }
    }

    public class Projector : Behaviour { }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static implicit operator Color32(Color c)
        {
            return new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
        }

        static byte Byte(float v) { return (byte)System.Math.Round(Mathf.Clamp01(v) * 255f); }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}
