// Stand-in for the Unity engine (not Unity's code): cameras, textures, renderers, colliders,
// canvases, audio, particles and animators. Nothing is drawn (renderer stand-in) and nothing is
// heard; each keeps the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float depth;
        public RenderTexture targetTexture;

        public static Camera main
        {
            get
            {
                // Takes the first active object tagged MainCamera that has a Camera, whether or
                // not that Camera component is enabled; Unity's Camera.main considers only enabled
                // cameras.
                GameObject g = Host.AllObjects().FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
                return g == null ? null : g.GetComponent<Camera>();
            }
        }

        float Tan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }
        static float Aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>A perspective projection onto Screen.width x Screen.height pixels.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = l.z * Tan;
            // Always projects onto the full Screen size; Unity uses the camera's pixel rect, which
            // follows its viewport and its target texture when one is set.
            return new Vector3((l.x / (h * Aspect) + 1f) * Screen.width / 2f, (l.y / h + 1f) * Screen.height / 2f, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float h = s.z * Tan;
            Vector3 l = new Vector3((s.x * 2f / Screen.width - 1f) * h * Aspect, (s.y * 2f / Screen.height - 1f) * h, s.z);
            return transform.position + transform.rotation * l;
        }

        /// <summary>World units per screen pixel at a distance from the camera.</summary>
        internal float UnitsPerPixel(float distance) { return 2f * distance * Tan / Screen.height; }

        /// <summary>Renderer stand-in: draws nothing.</summary>
        public void Render() { }
    }

    public enum TextureFormat { ARGB32, RGB24, RGBA32 }
    public enum RenderTextureFormat { ARGB32, Default }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public int antiAliasing;
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; }
    }

    /// <summary>Keeps real pixels, bottom row first as in Unity.</summary>
    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color GetPixel(int x, int y)
        {
            // Out-of-range coordinates clamp to the edge pixel here; in Unity they follow the
            // texture's wrap mode, which repeats by default.
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }
        public void SetPixel(int x, int y, Color c)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c;
        }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        /// <summary>
        /// A short array fills only the first pixels and leaves the rest unchanged; Unity throws
        /// when the array holds fewer than width times height colours.
        /// </summary>
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
        public bool Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
            return true;
        }
        /// <summary>
        /// Does nothing here because reads and PNG encoding use the pixel array directly.
        /// </summary>
        public void Apply() { }

        /// <summary>Renderer stand-in: what a camera drew is blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.black;
        }

        public byte[] EncodeToPNG()
        {
            using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = pixels[y * width + x];
                        bmp.SetPixel(x, height - 1 - y, System.Drawing.Color.FromArgb(c.a, c.r, c.g, c.b));
                    }
                using (MemoryStream ms = new MemoryStream())
                {
                    bmp.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }

        public bool LoadImage(byte[] data)
        {
            // Data that is not an image makes the Bitmap constructor throw here; Unity's LoadImage
            // returns false instead.
            using (MemoryStream ms = new MemoryStream(data))
            using (Bitmap bmp = new Bitmap(ms))
            {
                Resize(bmp.Width, bmp.Height);
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        System.Drawing.Color c = bmp.GetPixel(x, height - 1 - y);
                        pixels[y * width + x] = new Color32(c.R, c.G, c.B, c.A);
                    }
            }
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here; Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        [NonSerialized] Material own;
        public Material material
        {
            get { return own ?? (own = sharedMaterial = new Material(sharedMaterial)); }
            set { own = sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];
        public float startWidth = 1f, endWidth = 1f;
        public Color startColor = Color.white, endColor = Color.white;
        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }
        /// <summary>Writes only as many points as the line already has.</summary>
        public void SetPositions(Vector3[] ps) { Array.Copy(ps, positions, Math.Min(ps.Length, positions.Length)); }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component { public Mesh sharedMesh; }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { public Mesh sharedMesh; }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    /// <summary>
    /// An overlay canvas's root sits at the screen centre in pixels; a camera canvas stands in
    /// front of its camera at planeDistance, one pixel a pixel's size there.
    /// </summary>
    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
        public float planeDistance = 100f;
        public int sortingOrder;

        public bool isRootCanvas
        {
            get
            {
                for (Transform t = transform.parent; t != null; t = t.parent) if (t.GetComponent<Canvas>() != null) return false;
                return true;
            }
        }

        internal void Place()
        {
            if (!isRootCanvas) return;
            UI.CanvasScaler scaler = GetComponent<UI.CanvasScaler>();
            RectTransform rt = transform as RectTransform;
            float scale = scaler == null ? 1f : scaler.Scale;
            if (rt != null && renderMode != RenderMode.WorldSpace) rt.sizeDelta = new Vector2(Screen.width / scale, Screen.height / scale);
            if (renderMode == RenderMode.ScreenSpaceOverlay || (renderMode == RenderMode.ScreenSpaceCamera && worldCamera == null))
            {
                transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                transform.rotation = Quaternion.identity;
                transform.localScale = new Vector3(scale, scale, scale);
            }
            else if (renderMode == RenderMode.ScreenSpaceCamera)
            {
                Transform cam = worldCamera.transform;
                transform.position = cam.position + cam.rotation * new Vector3(0, 0, planeDistance);
                transform.rotation = cam.rotation;
                float s = worldCamera.UnitsPerPixel(planeDistance) * scale;
                transform.localScale = new Vector3(s, s, s);
            }
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Plays nothing; isPlaying holds from Play until the clip's length has passed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake;
        [NonSerialized] float endsAt = -1f;
        [NonSerialized] bool paused;
        public bool isPlaying { get { return !paused && endsAt >= 0 && (loop || Time.time < endsAt); } }
        public void Play() { paused = false; endsAt = Time.time + (clip == null ? 0f : clip.length); }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { endsAt = -1f; }
        public void Pause() { paused = true; }
    }

    /// <summary>Plays no particles; stops by itself after its duration.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop;
        public bool playOnAwake = true;
        internal override void OnAwake() { if (playOnAwake) Play(); }
        [NonSerialized] float endsAt = -1f;
        public bool isPlaying { get { return endsAt >= 0 && (loop || Time.time < endsAt); } }
        public void Play() { endsAt = Time.time + duration; }
        public void Stop() { endsAt = -1f; }
    }

    /// <summary>
    /// Keeps its parameters; a clip event registered by the scene runs its methods on the object
    /// (SendMessage) a clip's length after its parameter is set.
    /// </summary>
    public class Animator : Behaviour
    {
        public List<ClipEvent> clipEvents = new List<ClipEvent>();
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        [Serializable]
        public class ClipEvent
        {
            public string parameter;
            public float length;
            public string[] methods;
        }

        /// <summary>The scene's part: a clip that starts when the parameter is set.</summary>
        public void AddClipEvent(string parameter, float length, params string[] methods)
        {
            clipEvents.Add(new ClipEvent { parameter = parameter, length = length, methods = methods });
        }

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (value && !was) Raise(name);
        }
        public bool GetBool(string name) { bool b; return bools.TryGetValue(name, out b) && b; }
        public void SetTrigger(string name) { Raise(name); }

        void Raise(string name)
        {
            if (!enabled) return;
            foreach (ClipEvent e in clipEvents.Where(e => e.parameter == name))
            {
                float t = 0;
                foreach (string m in e.methods)
                {
                    string method = m;
                    t += e.length / e.methods.Length;
                    Host.After(t, () => { if (this && enabled && gameObject.activeInHierarchy) gameObject.SendMessage(method); });
                }
            }
        }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        readonly Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        /// <summary>Linear between the keys, held past the ends.</summary>
        public float Evaluate(float t)
        {
            // An empty curve throws at keys[0] here; Unity returns 0 for a curve without keys.
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>Where the ray from the camera through the screen point meets the rectangle's plane.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            Vector3 normal = rect.rotation * Vector3.forward;
            Vector3 origin, dir;
            if (cam == null)
            {
                origin = new Vector3(screenPoint.x, screenPoint.y, -1000f);
                dir = Vector3.forward;
            }
            else
            {
                origin = cam.transform.position;
                dir = (cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 1f)) - origin).normalized;
            }
            float denom = Vector3.Dot(normal, dir);
            if (Math.Abs(denom) < 1e-6f) { worldPoint = Vector3.zero; return false; }
            float d = Vector3.Dot(rect.position - origin, normal) / denom;
            worldPoint = origin + dir * d;
            return d >= 0;
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }
}
