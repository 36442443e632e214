// A stand-in for the Unity engine: rendering, cameras, physics, audio and particles keep their state and draw nothing.
// Camera.ScreenPointToRay and the colliders' Raycast/OverlapPoint do plain geometry.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public sealed class Texture2D : Texture
    {
        Color32[] pixels;
        byte[] encoded;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = Math.Max(1, width);
            this.height = Math.Max(1, height);
            pixels = new Color32[this.width * this.height];
        }
        public Color[] GetPixels() { return pixels.Select(p => (Color)p).ToArray(); }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    block[j * blockWidth + i] = pixels[Math.Min(y + j, height - 1) * width + Math.Min(x + i, width - 1)];
            return block;
        }
        public void SetPixels(Color[] colors) { pixels = colors.Select(c => (Color32)c).ToArray(); }
        public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
        public void SetPixels32(Color32[] colors) { pixels = (Color32[])colors.Clone(); }
        /// <summary>
        /// Leaves the texture's pixels unchanged in this stub, unlike Unity, which copies the given
        /// region of the active render target into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        /// <summary>
        /// Stores the bytes and reports success for any non-empty array in this stub, without
        /// decoding them or changing the size or pixels; Unity decodes PNG or JPG data, resizes the
        /// texture to the image and returns false when decoding fails.
        /// </summary>
        public bool LoadImage(byte[] data) { encoded = data; return data != null && data.Length > 0; }
        /// <summary>
        /// Returns the bytes last given to LoadImage, or an empty array, in this stub; Unity
        /// encodes the texture's current pixels, so SetPixels has no effect on the result here.
        /// </summary>
        public byte[] EncodeToPNG() { return encoded ?? new byte[0]; }
    }

    public sealed class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
        public static void ReleaseTemporary(RenderTexture temp) { }
        public bool Create() { return true; }
    }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }

    public static class Graphics
    {
        public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        public Vector2 pivot { get; internal set; }
        public Sprite() { texture = new Texture2D(2, 2); rect = new Rect(0, 0, 2, 2); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, _name = texture?.name ?? "" };
        }
    }

    public sealed class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { CopyPropertiesFromMaterial(source); shader = source.shader; _name = source._name; }
        public Shader shader { get; set; }
        public Color color { get { return Get("_Color", Color.white); } set { props["_Color"] = value; } }
        public Texture mainTexture { get { return Get<Texture>("_MainTex", null); } set { SetTexture("_MainTex", value); } }
        T Get<T>(string name, T fallback) { return props.TryGetValue(name, out object v) && v is T t ? t : fallback; }
        public void SetFloat(string name, float value) { props[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }
        /// <summary>
        /// True only for names set on this material in this stub, unlike Unity, which asks whether
        /// the shader declares the property.
        /// </summary>
        public bool HasProperty(string name) { return props.ContainsKey(name); }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { props[name + "_ST"] = value; }
        public void CopyPropertiesFromMaterial(Material m) { foreach (var p in m.props) props[p.Key] = p.Value; }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Depends only on enabled and the active flag in this stub; Unity reports whether any
        /// camera currently sees the renderer.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material material { get { return m_Material ?? (m_Material = new Material((Shader)null)); } set { m_Material = value; } }
        /// <summary>
        /// Returns the same instance as material in this stub, whereas Unity's material getter
        /// gives a per-renderer copy distinct from the shared one.
        /// </summary>
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public sealed class MeshRenderer : Renderer { }
    public sealed class SkinnedMeshRenderer : Renderer { }
    public sealed class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get { return points.Length; } set { Array.Resize(ref points, value); } }
        public float startWidth { get; set; }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        /// <summary>
        /// The end width is ignored in this stub; Unity sets both start and end widths.
        /// </summary>
        public void SetWidth(float start, float end) { startWidth = start; }
    }
    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
    }
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }
        public float scaleFactor { get; set; } = 1f;
    }
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }
    public sealed class CanvasRenderer : Component
    {
    }

    // Orthographic by default; the screen is Screen.width x Screen.height pixels.
    public sealed class Camera : Behaviour
    {
        static readonly List<Camera> cameras = new List<Camera>();
        public Camera() { cameras.Add(this); }
        static IEnumerable<Camera> Live { get { cameras.RemoveAll(c => c.destroyed); return cameras.Where(c => c.go != null && !c.go.asset && c.isActiveAndEnabled); } }
        /// <summary>
        /// Picks a live camera by its name with spaces removed, then falls back to any live camera,
        /// in this stub; Unity finds the first enabled camera tagged MainCamera and returns null
        /// when there is none.
        /// </summary>
        public static Camera main { get { return Live.FirstOrDefault(c => c.name.Replace(" ", "") == "MainCamera") ?? Live.FirstOrDefault(); } }
        public static Camera[] allCameras { get { return Live.ToArray(); } }

        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fov { get; set; } = 60f;
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }
        /// <summary>
        /// The setter discards the value in this stub, so the aspect always follows the pixel size;
        /// Unity lets a script override the aspect.
        /// </summary>
        public float aspect { get { return (float)pixelWidth / pixelHeight; } set { } }
        int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        public void Render() { }

        // World units per pixel at a distance along the view direction.
        float UnitsPerPixel(float distance)
        {
            float halfHeight = orthographic ? orthographicSize : distance * (float)Math.Tan(fov * 0.5f * Mathf.Deg2Rad);
            return 2f * halfHeight / pixelHeight;
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float u = UnitsPerPixel(p.z);
            return transform.position + transform.rotation * new Vector3((p.x - pixelWidth / 2f) * u, (p.y - pixelHeight / 2f) * u, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float u = UnitsPerPixel(l.z);
            return new Vector3(l.x / u + pixelWidth / 2f, l.y / u + pixelHeight / 2f, l.z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, 0.3f));
            Vector3 far = ScreenToWorldPoint(new Vector3(p.x, p.y, 1000f));
            return new Ray(near, far - near);
        }
    }

    public struct LayerMask
    {
        public int value;
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        /// <summary>
        /// An unknown non-empty name is appended as a new layer and its index returned in this
        /// stub, unlike Unity, which returns -1 for a layer name that is not defined.
        /// </summary>
        public static int NameToLayer(string layerName) { int i = names.IndexOf(layerName); if (i < 0 && !string.IsNullOrEmpty(layerName)) { names.Add(layerName); i = names.Count - 1; } return i; }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    // ---- physics: plain geometry on the colliders' world boxes and circles; nothing moves ----
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider?.transform; } }
    }
    public struct RaycastHit2D
    {
        public Vector2 point { get; set; }
        public float distance { get; set; }
        public Collider2D collider { get; set; }
        public Transform transform { get { return collider?.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal virtual Vector3 Size { get { return Vector3.one; } }
        internal virtual Vector3 Center { get { return Vector3.zero; } }
        // Slab test against the collider's world-aligned box.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 c = transform.TransformPoint(Center), s = Vector3.Scale(Size, transform.lossyScale);
            float tMin = 0f, tMax = maxDistance;
            float[] o3 = { ray.origin.x, ray.origin.y, ray.origin.z }, d3 = { ray.direction.x, ray.direction.y, ray.direction.z }, c3 = { c.x, c.y, c.z }, s3 = { s.x, s.y, s.z };
            for (int i = 0; i < 3; i++)
            {
                float o = o3[i], d = d3[i], lo = c3[i] - Math.Abs(s3[i]) / 2f, hi = c3[i] + Math.Abs(s3[i]) / 2f;
                if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax) return false;
            }
            hitInfo = new RaycastHit { point = ray.origin + ray.direction * tMin, distance = tMin, collider = this };
            return true;
        }
    }
    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 Size { get { return size; } }
        internal override Vector3 Center { get { return center; } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        internal virtual Vector2 Extents() { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(s.x) * 0.5f, Math.Abs(s.y) * 0.5f); }
        public virtual bool OverlapPoint(Vector2 point)
        {
            Vector3 c = transform.TransformPoint(offset);
            Vector2 e = Extents();
            return Math.Abs(point.x - c.x) <= e.x && Math.Abs(point.y - c.y) <= e.y;
        }
    }
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector2 Extents() { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(s.x * size.x) * 0.5f, Math.Abs(s.y * size.y) * 0.5f); }
    }
    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override Vector2 Extents() { Vector3 s = transform.lossyScale; float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); return new Vector2(r, r); }
        public override bool OverlapPoint(Vector2 point) { return Vector2.Distance(point, transform.TransformPoint(offset)) <= Extents().x; }
    }
    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
        public override bool OverlapPoint(Vector2 point)
        {
            if (points.Length < 3) return base.OverlapPoint(point);
            Vector3 l3 = transform.InverseTransformPoint(point);
            Vector2 l = new Vector2(l3.x, l3.y) - offset;
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
                if ((points[i].y > l.y) != (points[j].y > l.y) && l.x < (points[j].x - points[i].x) * (l.y - points[i].y) / (points[j].y - points[i].y) + points[i].x)
                    inside = !inside;
            return inside;
        }
    }

    public static class Physics2D
    {
        static IEnumerable<Collider2D> Live { get { return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled); } }
        static bool InMask(Collider2D c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }
        public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, -1); }
        public static Collider2D OverlapPoint(Vector2 point, int layerMask) { return Live.FirstOrDefault(c => InMask(c, layerMask) && c.OverlapPoint(point)); }
        /// <summary>
        /// The default mask -1 includes every layer in this stub; Unity's default excludes the
        /// Ignore Raycast layer.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity, -1); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, -1); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return RaycastAll(origin, direction, float.PositiveInfinity, -1); }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) { return RaycastAll(origin, direction, distance, -1); }
        // Samples the segment; a zero direction tests the origin point only.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            Vector2 d = direction.normalized;
            float length = d == Vector2.zero ? 0f : Math.Min(distance, 1000f);
            foreach (Collider2D c in Live.Where(c => InMask(c, layerMask)))
                for (float t = 0f; t <= length; t += 0.05f)
                {
                    Vector2 p = origin + d * t;
                    if (c.OverlapPoint(p)) { hits.Add(new RaycastHit2D { collider = c, point = p, distance = t }); break; }
                }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    // ---- audio ----
    public sealed class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }
    public sealed class AudioSource : Behaviour
    {
        float started = -1f;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get { return started >= 0f && (loop || clip != null && Time.unscaledTime - started < clip.length); } }
        public void Play() { started = Time.unscaledTime; }
        public void Stop() { started = -1f; }
        /// <summary>
        /// Acts like Stop in this stub; Unity keeps the playback position so UnPause resumes from
        /// it.
        /// </summary>
        public void Pause() { started = -1f; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }

    // ---- particles ----
    public sealed class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying { get { return playing; } }
        public float duration { get; set; } = 1f;
        public bool enableEmission { get { return emission.enabled; } set { EmissionModule e = emission; e.enabled = value; } }
        internal bool emissionOn = true, shapeOn = true;
        internal float shapeRadius = 1f, time;
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public ShapeModule shape { get { return new ShapeModule(this); } }
        public void Play() { playing = true; }
        public void Play(bool withChildren) { playing = true; }
        public void Stop() { playing = false; }
        /// <summary>
        /// Leaves isPlaying unchanged in this stub, unlike Unity, where a paused system is no
        /// longer playing.
        /// </summary>
        public void Pause() { }
        public void Simulate(float t) { time += t; }
        public void Simulate(float t, bool withChildren) { time += t; }
        public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get { return ps.emissionOn; } set { ps.emissionOn = value; } }
        }
        public struct ShapeModule
        {
            readonly ParticleSystem ps;
            internal ShapeModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get { return ps.shapeOn; } set { ps.shapeOn = value; } }
            public float radius { get { return ps.shapeRadius; } set { ps.shapeRadius = value; } }
        }
    }
}
