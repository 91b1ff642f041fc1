// Stand-in for the engine's assets, audio, rendering, camera, physics, downloads, JSON and the Android
// bridge (UnityEngine). Bundles are zip files; textures decode JPEG; audio clips read WAV headers;
// WWW does real HTTP; the Android activity only records the calls made to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public class Font : Object { }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>A pixel buffer, row 0 at the bottom as in the engine.</summary>
    public class Texture2D : Texture
    {
        Color32[] _pixels;
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            Resize(width, height);
            this.format = format;
        }

        void Resize(int w, int h)
        {
            width = w;
            height = h;
            _pixels = new Color32[w * h];
        }

        public Color32[] GetPixels32() { return (Color32[])_pixels.Clone(); }

        public void SetPixels32(Color32[] colors) { Array.Copy(colors, _pixels, _pixels.Length); }

        public Color[] GetPixels() { return GetPixels(0, 0, width, height); }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    result[j * blockWidth + i] = _pixels[(y + j) * width + x + i];
            return result;
        }

        public void SetPixels(Color[] colors) { SetPixels(0, 0, width, height, colors); }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    _pixels[(y + j) * width + x + i] = colors[j * blockWidth + i];
        }

        public Color GetPixel(int x, int y) { return _pixels[y * width + x]; }

        /// <summary>
        /// Does nothing in this stub, since the pixel array is the only copy; in Unity, Apply
        /// uploads pixel changes to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>Decodes a JPEG into this texture.</summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                // Only JPEG is decoded here, so PNG data fails and returns false, while Unity's
                // LoadImage accepts PNG as well as JPG.
                using (var image = new BitMiracle.LibJpeg.JpegImage(new MemoryStream(data)))
                {
                    Resize(image.Width, image.Height);
                    int n = image.ComponentsPerSample;
                    for (int row = 0; row < image.Height; row++)
                    {
                        byte[] b = image.GetRow(row).ToBytes();
                        int y = image.Height - 1 - row;
                        for (int x = 0; x < image.Width; x++)
                            _pixels[y * width + x] = n >= 3
                                ? new Color32(b[x * n], b[x * n + 1], b[x * n + 2], 255)
                                : new Color32(b[x * n], b[x * n], b[x * n], 255);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }

        /// <summary>Reads the length of a WAV file from its header.</summary>
        internal static AudioClip FromWav(string name, byte[] data)
        {
            int byteRate = BitConverter.ToInt32(data, 28), pos = 12, size = 0;
            while (pos + 8 <= data.Length)
            {
                string id = Encoding.ASCII.GetString(data, pos, 4);
                int chunk = BitConverter.ToInt32(data, pos + 4);
                if (id == "data") { size = chunk; break; }
                pos += 8 + chunk;
            }
            return new AudioClip { name = name, length = byteRate > 0 ? (float)size / byteRate : 0 };
        }
    }

    /// <summary>Plays by simulated time: playing until the clip's length has passed.</summary>
    public class AudioSource : Behaviour
    {
        float _end = -1;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get { return _end >= 0 && (loop || Time.time < _end); } }

        public void Play()
        {
            if (clip != null) _end = Time.time + clip.length;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null) _end = Math.Max(_end, Time.time + oneShot.length);
        }

        public void Stop() { _end = -1; }

        /// <summary>A source that is disabled or deactivated stops, as in the engine.</summary>
        void OnDisable() { Stop(); }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// Returns the shared mesh itself, whereas Unity's mesh getter makes a copy for this filter
        /// on first access.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            foreach (var kv in source._colors) _colors[kv.Key] = kv.Value;
        }
        public void SetColor(string propertyName, Color color) { _colors[propertyName] = color; }
        public Color GetColor(string propertyName) { Color c; return _colors.TryGetValue(propertyName, out c) ? c : Color.white; }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// One Material instance is returned on every read and is never copied, unlike Unity, where
        /// reading renderer.material gives the renderer its own copy on first access.
        /// </summary>
        public Material material { get; set; } = new Material();
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    /// <summary>An orthographic camera looking along its transform's forward.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        /// <summary>
        /// Returns any Camera found and ignores tags, whereas Unity's Camera.main looks for an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }

        float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var local = new Vector3((p.x - Screen.width / 2f) * UnitsPerPixel, (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(local.x / UnitsPerPixel + Screen.width / 2f, local.y / UnitsPerPixel + Screen.height / 2f, local.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
        }
    }

    public static class Physics
    {
        /// <summary>Hits the nearest enabled BoxCollider on the mask's layers.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)))
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Transform t = box.transform;
                Vector3 o = t.InverseTransformPoint(ray.origin) - box.center;
                Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - box.center - o;
                // Since enter starts at 0, a ray whose origin is inside a box hits it at distance
                // 0, whereas Unity's Raycast does not detect colliders that contain the ray's
                // origin.
                float enter = 0, exit = float.MaxValue;
                float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(ds[i]) < 1e-9f) { miss = Math.Abs(os[i]) > hs[i]; continue; }
                    float a = (-hs[i] - os[i]) / ds[i], b = (hs[i] - os[i]) / ds[i];
                    enter = Math.Max(enter, Math.Min(a, b));
                    exit = Math.Min(exit, Math.Max(a, b));
                    miss = enter > exit;
                }
                if (miss) continue;
                Vector3 point = t.TransformPoint(o + d * enter + box.center);
                float dist = Vector3.Distance(ray.origin, point);
                if (dist > maxDistance || dist >= best) continue;
                best = dist;
                hitInfo = new RaycastHit { collider = box, point = point, distance = dist };
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>A zip archive of assets.</summary>
    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> _entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            var bundle = new AssetBundle { name = Path.GetFileName(path) };
            using (var zip = ZipFile.OpenRead(path))
                foreach (var entry in zip.Entries)
                {
                    var ms = new MemoryStream();
                    using (var s = entry.Open()) s.CopyTo(ms);
                    bundle._entries[entry.Name] = ms.ToArray();
                }
            return bundle;
        }

        /// <summary>
        /// Gives zip entry names as stored, without folders, whereas Unity gives lowercase asset
        /// paths.
        /// </summary>
        public string[] GetAllAssetNames() { return _entries.Keys.ToArray(); }

        public T LoadAsset<T>(string assetName) where T : Object { return LoadAsset(assetName, typeof(T)) as T; }

        public Object LoadAsset(string assetName) { return LoadAsset(assetName, typeof(Object)); }

        /// <summary>The same asset comes back for the same name and type.</summary>
        public Object LoadAsset(string assetName, Type type)
        {
            if (destroyed || assetName == null) return null;
            string cacheKey = assetName.ToLowerInvariant() + "|" + type.FullName;
            Object cached;
            if (!_loaded.TryGetValue(cacheKey, out cached) || cached == null) _loaded[cacheKey] = cached = Load(assetName, type);
            return cached;
        }

        Object Load(string assetName, Type type)
        {
            var key = _entries.Keys.FirstOrDefault(k => string.Equals(k, assetName, StringComparison.OrdinalIgnoreCase))
                ?? _entries.Keys.FirstOrDefault(k => string.Equals(Path.GetFileNameWithoutExtension(k), assetName, StringComparison.OrdinalIgnoreCase));
            if (key == null) return null;
            string n = Path.GetFileNameWithoutExtension(key), ext = Path.GetExtension(key).ToLowerInvariant();
            byte[] data = _entries[key];
            if (type == typeof(Object))
                type = ext == ".jpg" || ext == ".jpeg" ? typeof(Texture2D) : ext == ".wav" ? typeof(AudioClip) : ext == ".prefab" ? typeof(GameObject) : typeof(TextAsset);
            if (type == typeof(TextAsset)) return new TextAsset { name = n, bytes = data };
            if (type == typeof(AudioClip)) return AudioClip.FromWav(n, data);
            if (type == typeof(Font)) return new Font { name = n };
            if (type == typeof(GameObject)) return new GameObject(n, true);
            if (type == typeof(Texture) || type == typeof(Texture2D) || type == typeof(Sprite))
            {
                var tex = new Texture2D(1, 1) { name = n };
                if (!tex.LoadImage(data)) return null;
                return type == typeof(Sprite) ? new Sprite { name = n, texture = tex } : tex;
            }
            return null;
        }

        /// <summary>
        /// The argument is ignored: objects already loaded stay usable, whereas Unity destroys them
        /// when it is true.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }

    /// <summary>Downloads over HTTP (GET, or POST with postData), or reads file:// URLs and paths from disk.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient _client = new HttpClient();
        readonly Task<byte[]> _task;
        byte[] _bytes;
        string _error;
        public string url { get; private set; }

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                _task = Fetch(url, postData, headers);
                EngineHost.pending.Add(this);
                return;
            }
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
            if (File.Exists(path)) _bytes = File.ReadAllBytes(path);
            else _error = "Couldn't open file " + path;
            _task = Task.FromResult(_bytes);
        }

        static async Task<byte[]> Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) request.Content = new ByteArrayContent(postData);
            if (headers != null)
                foreach (var h in headers)
                    if (!h.Key.Equals("Accept-Encoding", StringComparison.OrdinalIgnoreCase) && !request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
            using (var response = await _client.SendAsync(request).ConfigureAwait(false))
            {
                if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
                return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
        }

        public bool isDone { get { return _task.IsCompleted; } }
        /// <summary>
        /// Jumps from 0 to 1 when the task completes, with no fractional progress as Unity's WWW
        /// gives.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }

        public string error
        {
            get
            {
                if (_error != null || !isDone) return _error;
                return _task.IsFaulted ? _task.Exception.GetBaseException().Message : null;
            }
        }

        public byte[] bytes
        {
            get
            {
                if (_bytes == null && isDone && !_task.IsFaulted && !_task.IsCanceled) _bytes = _task.Result;
                return _bytes ?? new byte[0];
            }
        }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        /// <summary>
        /// Only drops the request from the frame loop's wait list and leaves the HTTP task running,
        /// whereas Unity's Dispose aborts a download in progress.
        /// </summary>
        public void Dispose() { EngineHost.pending.Remove(this); }
    }

    /// <summary>Fills the public fields and properties of T from JSON; names match case-sensitively,
    /// as in the engine.</summary>
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            // System.Text.Json also fills public properties and throws its own exception types,
            // while Unity's JsonUtility sets fields only.
            return System.Text.Json.JsonSerializer.Deserialize<T>(json,
                new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
        }
    }

    /// <summary>Stands in for a Java object on the device: each call is recorded with its arguments
    /// and answers the type's default; the device's answers come back by GameObject.SendMessage.</summary>
    public class AndroidJavaObject
    {
        public static readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();
        readonly string _name;

        public AndroidJavaObject(string className, params object[] args) { _name = className; }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(_name + "." + fieldName);
            return default(T);
        }

        public void Call(string methodName, params object[] args) { calls.Add(new KeyValuePair<string, object[]>(methodName, args)); }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
