// Stand-in for the Unity engine: PlayerPrefs kept in a file, Resources read from the folder
// beside the assembly, scene loading, input, a plain 2D physics and the components that only
// hold their values (audio, particles, renderers, animator, text).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static bool dirty;
        static string folder, File;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                folder = Application.persistentDataPath;
                File = Path.Combine(folder, "PlayerPrefs.txt");
                if (System.IO.File.Exists(File))
                    foreach (string line in System.IO.File.ReadAllLines(File))
                    {
                        int i = line.IndexOf('\t');
                        if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
                    }
                return values;
            }
        }

        internal static void Reload() { Flush(); values = null; }
        internal static void Flush() { if (dirty) Save(); }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int def = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : def;
        public static string GetString(string key, string def = "") => Values.TryGetValue(key, out string v) ? v : def;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static void DeleteAll() { Values.Clear(); dirty = true; }
        static void Set(string key, string value) { Values[key] = value; dirty = true; }

        public static void Save()
        {
            if (values == null) return;
            Directory.CreateDirectory(folder);
            System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value.Replace("\\", "\\\\").Replace("\n", "\\n")));
            dirty = false;
        }
    }

    public class TextAsset : Object
    {
        public string text;
        public byte[] bytes;
    }
    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        static string FileFor(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
        }

        public static Object Load(string path) => Engine.Prefabs.TryGetValue(path, out GameObject g) ? g : Load<Object>(path);

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object))
                if (Engine.Prefabs.TryGetValue(path, out GameObject g)) return g as T;
            string file = FileFor(path);
            if (file == null) return null;
            string name = Path.GetFileName(path);
            if (typeof(T) == typeof(TextAsset) || typeof(T) == typeof(Object))
                return new TextAsset { name = name, text = System.IO.File.ReadAllText(file), bytes = System.IO.File.ReadAllBytes(file) } as T;
            // Any other type comes back as a new empty object with only its name set, unlike
            // Unity, which loads the asset's content.
            return Blank(typeof(T), name) as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return Load<T>(path) is T one ? new[] { one } : new T[0];
            // Every file gives an empty object named after the file, even for TextAsset, whose
            // text and bytes stay null, unlike Unity, which loads each asset's content.
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (T)Blank(typeof(T), Path.GetFileNameWithoutExtension(f))).ToArray();
        }

        static Object Blank(Type type, string name)
        {
            var o = (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }
    }

    // ---------------------------------------------------------------- input and camera

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static bool mouseDown;
        public static Vector3 mousePosition;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int i) => touches[i];
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        /// <summary>Puts a finger down at a screen point for the next frame (the host's touch and tap).</summary>
        public static void SetTouch(Vector2 position, TouchPhase phase = TouchPhase.Began) =>
            touches.Add(new Touch { position = position, phase = phase });
        /// <summary>Presses the mouse button at a screen point for the next frame.</summary>
        public static void SetMouse(Vector3 position) { mousePosition = position; mouseDown = true; }
        internal static void Clear() { touches.Clear(); mouseDown = false; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Does not check whether the camera is enabled, unlike Unity, which returns the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        /// <summary>
        /// Both conversions return the point unchanged, unlike Unity, which applies the camera's
        /// position and projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
        /// <summary>
        /// The ray starts at the screen point with z set to -10 and points along forward whatever
        /// the camera's position, unlike Unity, which builds it from the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, p.y, -10), Vector3.forward);
    }

    // ---------------------------------------------------------------- physics

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1, mass = 1, drag;
        public void AddForce(Vector2 force) => velocity += force * (0.02f / mass);
    }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Colliders start as triggers here, unlike Unity, where isTrigger defaults to false.
        /// </summary>
        public bool isTrigger = true;
        public Vector2 offset;
        internal virtual bool Contains(Vector2 p) => false;
        public virtual (Vector2 min, Vector2 max) Box => (transform.position, transform.position);
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D r) return r;
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override (Vector2 min, Vector2 max) Box
        {
            get
            {
                Vector2 c = (Vector2)transform.position + offset;
                Vector2 h = new Vector2(Math.Abs(size.x * transform.localScale.x), Math.Abs(size.y * transform.localScale.y)) * 0.5f;
                return (c - h, c + h);
            }
        }
        internal override bool Contains(Vector2 p) { var b = Box; return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() =>
            Engine.Objects().SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

        /// <summary>
        /// Ignores the ray's direction and distance: it returns the enabled collider whose box
        /// holds the ray origin, lowest z first, then smallest box, unlike Unity, which casts along
        /// the ray.
        /// </summary>
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance = Mathf.Infinity) =>
            new RaycastHit2D
            {
                collider = Colliders().Where(c => c.Contains(ray.origin))
                    .OrderBy(c => c.transform.position.z).ThenBy(c => (c.Box.max - c.Box.min).sqrMagnitude).FirstOrDefault()
            };

        internal static void Reset() => touching.Clear();

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D body in Engine.Objects().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null && !b.isKinematic))
            {
                body.velocity += gravity * (body.gravityScale * dt);
                body.velocity *= 1f / (1f + body.drag * dt);
                Transform t = body.transform;
                Vector3 p = t.position + (Vector3)(body.velocity * dt);
                // Bodies with a positive gravity scale stop at y = 0 here, a floor that Unity does
                // not have.
                if (p.y <= 0 && body.gravityScale > 0) { p.y = 0; body.velocity = Vector2.zero; }
                t.position = p;
            }
            List<Collider2D> all = Colliders();
            bool[] bodied = all.Select(c => c.attachedRigidbody != null).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (!bodied[i] && !bodied[j]) continue;
                    var (amin, amax) = a.Box;
                    var (bmin, bmax) = b.Box;
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Only OnTriggerEnter2D is sent, for trigger and solid colliders alike, with
                    // no stay, exit or collision messages and no pushing apart, unlike Unity.
                    a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                    if (b) b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
                }
            touching.Clear();
            touching.UnionWith(now);
        }
    }

    // ---------------------------------------------------------------- components that hold values

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop, isPlaying;
        public float volume = 1;
        /// <summary>
        /// Play only sets isPlaying, which stays true until Stop, and PlayOneShot does nothing; in
        /// Unity sound plays and isPlaying turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c) { }
    }

    public class ParticleSystem : Component
    {
        public float startLifetime = 1;
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string key, float v) => values[key] = v;
        public void SetColor(string key, Color c) => values[key] = c;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        Material own;
        public Material material { get => own ??= new Material(); set => own = value; }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    /// <summary>
    /// Holds the bools the scripts set. The host attaches the events of the game's animation
    /// clips: a message sent to this object some time after a bool is set true, or after the
    /// object is enabled.
    /// </summary>
    public class Animator : MonoBehaviour
    {
        public List<string> events = new List<string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;

        /// <summary>Sends message to this object delay seconds after bool name is set true ("" = after enable).</summary>
        public void AddEvent(string name, float delay, string message) =>
            events.Add(name + "|" + delay.ToString(CultureInfo.InvariantCulture) + "|" + message);

        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (value) Fire(name);
        }
        public void Stop() { }
        void OnEnable() => Fire("");

        void Fire(string name)
        {
            foreach (string[] e in events.Select(e => e.Split('|')).Where(e => e[0] == name))
            {
                GameObject target = gameObject;
                string message = e[2];
                Engine.DelayedCall(float.Parse(e[1], CultureInfo.InvariantCulture), () =>
                {
                    if (target && target.activeInHierarchy) target.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
                });
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.LoadScene(name);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public Image image => GetComponent<Image>();
        public bool interactable = true;
    }
}
