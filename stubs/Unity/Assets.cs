// Stand-in for the Unity engine's assets, rendering, audio, physics and loading (UnityEngine.Texture2D, Sprite, Material, Renderer, Camera, AudioSource, Physics, Resources, WWW ...): nothing is drawn; values are kept, image sizes come from the file headers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int w, h;
        internal Color[] pixels;
        public int width { get { return w; } }
        public int height { get { return h; } }
        internal void Resize(int width, int height) { w = width; h = height; pixels = new Color[Math.Max(0, width * height)]; }
    }

    public class Texture2D : Texture
    {
        static Texture2D _black;

        public Texture2D(int width, int height) { Resize(width, height); }

        public static Texture2D blackTexture
        {
            get
            {
                if (!_black) { _black = new Texture2D(4, 4); _black.name = "blackTexture"; }
                return _black;
            }
        }

        // Takes the size from the PNG or JPEG header; data that is no image gives the 8x8 error texture.
        public bool LoadImage(byte[] data)
        {
            int iw, ih;
            bool ok = ImageSize(data, out iw, out ih);
            // Only the size is read from the header, and the pixels stay default, all-zero Color
            // values. Unity instead decodes the image into the pixels.
            if (ok) Resize(iw, ih); else Resize(8, 8);
            return ok;
        }

        // Copies from RenderTexture.active (nothing is rendered, so it holds what was put there).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture src = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (dx < 0 || dy < 0 || dx >= w || dy >= h) continue;
                    bool inside = src != null && sx >= 0 && sy >= 0 && sx < src.w && sy < src.h;
                    pixels[dy * w + dx] = inside ? src.pixels[sy * src.w + sx] : Color.black;
                }
        }

        public Color GetPixel(int x, int y)
        {
            if (w == 0 || h == 0) return Color.clear;
            return pixels[(((y % h) + h) % h) * w + ((x % w) + w) % w];
        }

        internal static bool ImageSize(byte[] d, out int width, out int height)
        {
            width = height = 0;
            if (d == null) return false;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G' && d[12] == 'I' && d[13] == 'H' && d[14] == 'D' && d[15] == 'R')
            {
                width = Be(d, 16, 4);
                height = Be(d, 20, 4);
                return width > 0 && height > 0;
            }
            if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
            int i = 2;
            while (i + 3 < d.Length)
            {
                if (d[i] != 0xFF) { i++; continue; }
                byte m = d[i + 1];
                if (m == 0xFF) { i++; continue; }
                if (m == 0xD8 || m == 0x01 || (m >= 0xD0 && m <= 0xD7)) { i += 2; continue; }
                if (m == 0xD9 || m == 0xDA) return false;
                int len = Be(d, i + 2, 2);
                if ((m == 0xC0 || m == 0xC2) && i + 8 < d.Length)
                {
                    height = Be(d, i + 5, 2);
                    width = Be(d, i + 7, 2);
                    return width > 0 && height > 0;
                }
                i += 2 + len;
            }
            return false;
        }

        static int Be(byte[] d, int at, int n)
        {
            int v = 0;
            for (int k = 0; k < n; k++) v = (v << 8) | d[at + k];
            return v;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { Resize(width, height); }
        /// <summary>
        /// Release shrinks the texture to 0x0 here, so width and height read 0 afterwards. In
        /// Unity, Release frees only the hardware resources and the size is kept.
        /// </summary>
        public void Release() { Resize(0, 0); }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Vector2 pivot { get; private set; }

        // pivot is given normalised; Sprite.pivot reads it back in pixels, as in Unity.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (!texture) throw new ArgumentNullException("texture");
            Sprite s = new Sprite { texture = texture, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
            s.name = texture.name;
            return s;
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            Shader s;
            // Any name gives a shader, made on first request and cached under that name. Unity's
            // Shader.Find returns null for a shader it cannot find.
            if (!shaders.TryGetValue(name, out s)) { s = new Shader(); s.name = name; shaders[name] = s; }
            return s;
        }
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Shader shader { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
        }

        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0f; }
        public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
        public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
    }

    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
    }

    public class MeshFilter : Component
    {
        internal Mesh m;
        /// <summary>
        /// Reading mesh gives the one mesh held, made empty on first read. Unity instead makes this
        /// filter's own copy of the shared mesh on first read.
        /// </summary>
        public Mesh mesh { get { if (m == null) m = new Mesh(); return m; } set { m = value; } }
    }

    public class Renderer : Component
    {
        Material _shared;
        bool _instanced;

        public bool enabled { get; set; } = true;
        // The first read makes this renderer's own copy, as in Unity.
        public Material material
        {
            get
            {
                if (!_instanced)
                {
                    Material src = _shared ?? new Material(Shader.Find("Standard")) { name = "Default-Material" };
                    _shared = new Material(src) { name = src.name + " (Instance)" };
                    _instanced = true;
                }
                return _shared;
            }
            set { _shared = value; _instanced = true; }
        }
        internal override void AfterClone() { _instanced = false; }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public RenderTexture targetTexture { get; set; }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Component c in UnityStub.Engine.ActiveComponents())
                {
                    Camera cam = c as Camera;
                    if (cam != null && cam.enabled && cam.gameObject.tag == "MainCamera") return cam;
                }
                return null;
            }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        // Every clip Play() started, in order (for tests).
        public List<AudioClip> Played = new List<AudioClip>();
        public void Play() { Played.Add(clip); }
    }

    public static class RenderSettings
    {
        public static float ambientIntensity { get; set; } = 1f;
        public static Material skybox { get; set; } = NewSkybox();
        static Material NewSkybox() { return new Material(Shader.Find("Skybox/Procedural")) { name = "Default-Skybox" }; }
        internal static void Reset() { ambientIntensity = 1f; skybox = NewSkybox(); }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Surface" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
    }

    public static class Physics
    {
        // Meets the world-space box of each active object's MeshFilter mesh bounds on a layer in the mask.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            float best = float.PositiveInfinity;
            foreach (Transform t in UnityStub.Engine.ActiveTransforms())
            {
                if (((layerMask >> t.gameObject.layer) & 1) == 0) continue;
                MeshFilter mf = t.GetComponent<MeshFilter>();
                if (mf == null || mf.m == null) continue;
                Bounds b = mf.m.bounds;
                Bounds world = new Bounds(t.TransformPoint(b.min), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 e = b.extents;
                    world.Encapsulate(t.TransformPoint(b.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                }
                float dist;
                Vector3 normal;
                if (HitBox(world, origin, d, out dist, out normal) && dist <= maxDistance && dist < best)
                {
                    best = dist;
                    hitInfo = new RaycastHit { point = origin + d * dist, normal = normal };
                }
            }
            return best < float.PositiveInfinity;
        }

        // Slab test from outside the box; the normal is that of the face entered.
        static bool HitBox(Bounds b, Vector3 o, Vector3 d, out float dist, out Vector3 normal)
        {
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = 0;
            float sign = 0;
            dist = 0;
            normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-9f)
                {
                    if (oo[i] < lo[i] || oo[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
                float s = -1;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1; }
                if (t1 > near) { near = t1; axis = i; sign = s; }
                if (t2 < far) far = t2;
            }
            if (near > far || near < 0 || float.IsNegativeInfinity(near)) return false;
            dist = near;
            float[] n = new float[3];
            n[axis] = sign;
            normal = new Vector3(n[0], n[1], n[2]);
            return true;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>
        /// Without a type, the path always loads as a Texture2D here, so it never gives a sprite,
        /// material or clip. Unity returns whatever asset is at that path.
        /// </summary>
        public static Object Load(string path) { return Load<Texture2D>(path); }

        // A blank placeholder of the asked type, named by its path (the art is not here); the same each time.
        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).FullName + ":" + path;
            Object o;
            if (cache.TryGetValue(key, out o) && o) return (T)o;
            if (typeof(T) == typeof(Sprite)) o = Sprite.Create(Load<Texture2D>(path), new Rect(0, 0, 8, 8), new Vector2(0.5f, 0.5f));
            else if (typeof(Texture).IsAssignableFrom(typeof(T)) && !typeof(RenderTexture).IsAssignableFrom(typeof(T))) o = new Texture2D(8, 8);
            else if (typeof(T) == typeof(Material)) o = new Material(Shader.Find("Standard"));
            else if (typeof(T) == typeof(AudioClip) || typeof(T) == typeof(Mesh)) o = (Object)Activator.CreateInstance(typeof(T));
            else return null;
            o.name = path;
            cache[key] = o;
            return (T)o;
        }
    }

    public class WWW : IDisposable
    {
        public string url { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        // How long a load takes, as the host sets it (0: done by the next frame).
        public static float LoadSeconds;
        private readonly float _doneAt;
        public bool isDone { get { return Time.time >= _doneAt; } }

        // file:// reads the file; other URLs fail, as there is no network here.
        public WWW(string url)
        {
            this.url = url;
            _doneAt = Time.time + LoadSeconds;
            bytes = new byte[0];
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = Uri.UnescapeDataString(url.Substring(7));
                try { bytes = File.ReadAllBytes(path); }
                catch (Exception e) { error = "Couldn't open file " + path + ": " + e.Message; }
            }
            else error = "Cannot connect to destination host";
        }

        public void Dispose() { bytes = new byte[0]; }

        // A new texture each read, as in Unity; 8x8 when the data is no image.
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                t.name = url;
                return t;
            }
        }
    }
}
