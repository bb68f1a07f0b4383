// Stand-in for the Unity engine: time, screen, input, settings, assets, camera, and the renderers,
// audio and physics parts, which hold state only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// This is always a fixed 1/60 second. In Unity it is the real duration of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static float fixedDeltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Input
    {
        private static bool _held;
        private static int _downFrame = -1;

        public static Vector3 mousePosition { get; set; }

        /// <summary>The host presses or releases the button; the press counts in the next frame.</summary>
        public static void SetMouseButton(bool held)
        {
            if (held && !_held) _downFrame = Engine.frameCount + 1;
            _held = held;
        }

        /// <summary>
        /// The button argument is ignored, so every button reads as the one pressed. Unity tracks
        /// each button separately.
        /// </summary>
        public static bool GetMouseButton(int button) => _held;

        public static bool GetMouseButtonDown(int button) => _held && _downFrame == Engine.frameCount;
    }

    public enum SystemLanguage
    {
        Chinese,
        ChineseSimplified,
        ChineseTraditional,
        English
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        /// <summary>
        /// Only Chinese or English comes out, and any non-Chinese culture gives English. Unity
        /// reports the actual language.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine("error: " + message);

        public static void LogWarning(object message) => Console.Error.WriteLine("warning: " + message);
    }

    /// <summary>Kept as key=value lines in a file, PlayerPrefs.txt in the working directory by default.</summary>
    public static class PlayerPrefs
    {
        private static string _path = "PlayerPrefs.txt";
        private static Dictionary<string, string> _values;

        public static string path
        {
            get => _path;
            set
            {
                _path = value;
                _values = null;
            }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values != null) return _values;
                _values = new Dictionary<string, string>();
                if (File.Exists(_path))
                {
                    foreach (var line in File.ReadAllLines(_path).Where(l => l.Contains('=')))
                    {
                        int i = line.IndexOf('=');
                        _values[line.Substring(0, i)] = line.Substring(i + 1);
                    }
                }
                return _values;
            }
        }

        /// <summary>
        /// Each set rewrites the whole file at once. Unity writes at PlayerPrefs.Save or on quit.
        /// </summary>
        private static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(_path, _values.Select(kv => kv.Key + "=" + kv.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetString(string key, string value) => Set(key, value);
    }

    /// <summary>
    /// Text files under Resources/ in the output, and the assets that the host registers.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        /// <summary>A registered GameObject becomes a prefab: outside the scene, it gets no messages.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                go.asset = true;
                Engine.objects.Remove(go);
            }
            _assets[path] = asset;
        }

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            if (_assets.TryGetValue(path, out var asset)) return type.IsInstanceOfType(asset) ? asset : null;
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Only text files load from disk, as TextAsset, and other types give null unless
            // registered. Unity loads any asset type.
            if (file == null || !type.IsAssignableFrom(typeof(TextAsset))) return null;
            return new TextAsset {name = path, text = File.ReadAllText(file)};
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
        private static Camera _main;
        public float orthographicSize = 5;

        // The active camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                if (_main == null || !_main.gameObject.activeInHierarchy)
                {
                    _main = Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
                }
                return _main;
            }
        }

        // Orthographic: the view is 2 × orthographicSize high and as wide as the screen's aspect gives.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * w, c.y + (p.y / Screen.height * 2 - 1) * h, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            return new Vector3(((p.x - c.x) / w + 1) / 2 * Screen.width, ((p.y - c.y) / h + 1) / 2 * Screen.height, p.z - c.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Material material;

        // A blank sprite is one unit square.
        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public bool flipX;
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        private readonly Vector3[] _positions = new Vector3[2];
        public float startWidth;
        public float endWidth;
        public Color startColor;
        public Color endColor;

        public void SetPosition(int index, Vector3 position) => _positions[index] = position;

        public Vector3 GetPosition(int index) => _positions[index];
    }

    public class Shader : Object
    {
        /// <summary>
        /// This never gives null: any name gives a new shader. Unity returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader {name = name};
    }

    public class Material : Object
    {
        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }
    }

    /// <summary>No sound comes out: it keeps whether it plays, and since when.</summary>
    public class AudioSource : Behaviour
    {
        private float _startedAt;
        public bool loop;
        public float pitch = 1;

        public bool isPlaying { get; private set; }

        public float time => isPlaying ? Time.time - _startedAt : 0;

        public void Play()
        {
            isPlaying = true;
            _startedAt = Time.time;
        }

        public void Stop() => isPlaying = false;

        /// <summary>
        /// This is the same as Stop here, so time drops to 0 and the next Play restarts the clock.
        /// In Unity, Pause keeps the playback position.
        /// </summary>
        public void Pause() => isPlaying = false;
    }

    public enum RigidbodyInterpolation2D
    {
        None,
        Interpolate
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool simulated = true;
        public RigidbodyInterpolation2D interpolation;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        // The world box: position ± size × scale / 2.
        internal Rect WorldRect()
        {
            var p = transform.position;
            var s = transform.lossyScale;
            float w = Math.Abs(size.x * s.x), h = Math.Abs(size.y * s.y);
            return new Rect(p.x - w / 2, p.y - h / 2, w, h);
        }
    }

    public static class GUI
    {
        public static int depth { get; set; }
        public static Color color { get; set; }

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
