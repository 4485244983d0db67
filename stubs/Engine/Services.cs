// Stand-in for the Unity engine's services and components: time, input, screen, application,
// saved preferences, resources, logging, scenes, 2D physics, camera, renderers, audio and the UI.
// Written from what the game's scripts call; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's step times timeScale.</summary>
        public static float deltaTime;
        public static float timeScale = 1f;
        /// <summary>Scaled seconds since the run began.</summary>
        internal static double time;
    }

    public static class Input
    {
        static Vector3 s_position;
        static bool s_down, s_up;
        static GameObject s_pressed;

        public static Vector3 mousePosition => s_position;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_down;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_up;

        /// <summary>The host presses the pointer at a point for the next frame.</summary>
        public static void Press(Vector2 point) { s_position = point; s_down = true; }

        /// <summary>The host releases the pointer at a point in the next frame.</summary>
        public static void Release(Vector2 point) { s_position = point; s_up = true; }

        internal static void Clear() { s_position = Vector3.zero; s_down = s_up = false; s_pressed = null; }

        internal static void SendMouseMessages()
        {
            if (s_down)
            {
                RaycastHit2D hit = Physics2D.Raycast(s_position, Vector2.zero);
                s_pressed = hit ? hit.collider.gameObject : null;
                if (s_pressed) Runtime.SendToObject(s_pressed, "OnMouseDown", null);
            }
            if (s_up && s_pressed)
            {
                GameObject pressed = s_pressed;
                s_pressed = null;
                Runtime.SendToObject(pressed, "OnMouseUp", null);
            }
        }

        internal static void EndFrame() { s_down = s_up = false; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, OSXPlayer }

    public static class Application
    {
        public static string persistentDataPath = ".";
        public static int targetFrameRate;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        /// <summary>Sends OnApplicationQuit and ends the host.</summary>
        public static void Quit() => Runtime.Quit();

        public static void OpenURL(string url) => Runtime.Log("OpenURL: " + url);
    }

    /// <summary>Integers kept in a file in persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> s_values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) s_values[line.Substring(0, eq)] = v;
                    }
                return s_values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>();

        internal static readonly Dictionary<string, Func<Object>> s_makers = new Dictionary<string, Func<Object>>();

        /// <summary>The host registers the prefabs and sprites that the engine would have imported.</summary>
        public static void Register(string path, Object asset) => s_registered[path] = asset;

        /// <summary>An asset the host makes on its first load.</summary>
        public static void Register(string path, Func<Object> make) => s_makers[path] = make;

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        /// <summary>
        /// A registered asset; else a TextAsset from the files under Resources beside the build; else,
        /// for a sprite, a blank placeholder named by its path.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (s_registered.TryGetValue(path, out Object asset)) return asset;
            if (s_makers.TryGetValue(path, out Func<Object> make)) return s_registered[path] = make();
            if (type == typeof(TextAsset))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                return file == null ? null : new TextAsset(Path.GetFileName(path), File.ReadAllText(file));
            }
            if (type == typeof(Sprite)) return s_registered[path] = new Sprite(path);
            return null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Runtime.Log(message?.ToString());
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string name, string text) { this.name = name; this.text = text; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera on the active object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Screen points are taken as world points.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class TextMesh : Behaviour
    {
        public string text = "";
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        bool m_playing;

        public bool isPlaying => m_playing;
        public void Play() => m_playing = true;
        public void Stop() => m_playing = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }

    public abstract class Collider2D : Behaviour
    {
        static int s_next;
        internal readonly int m_id = ++s_next;
        public bool isTrigger;

        internal Vector2 Center => transform.position;
        internal abstract bool Contains(Vector2 point);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal Vector2 Half
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y)) / 2f; }
        }

        internal override bool Contains(Vector2 p) => Math.Abs(p.x - Center.x) <= Half.x && Math.Abs(p.y - Center.y) <= Half.y;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float Radius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
        }

        internal override bool Contains(Vector2 p) => Vector2.Distance(p, Center) <= Radius;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static readonly Dictionary<(int, int), (Collider2D, Collider2D)> s_contacts = new Dictionary<(int, int), (Collider2D, Collider2D)>();

        static List<Collider2D> ActiveColliders()
        {
            var list = new List<Collider2D>();
            foreach (GameObject go in Runtime.Objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_components)
                        if (c is Collider2D col && col.enabled) list.Add(col);
            return list;
        }

        /// <summary>The collider containing the origin; the one with the nearest centre where several do.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D best = null;
            foreach (Collider2D c in ActiveColliders())
                if (c.Contains(origin) && (best is null || Vector2.Distance(origin, c.Center) < Vector2.Distance(origin, best.Center)))
                    best = c;
            return new RaycastHit2D { collider = best };
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb) return Vector2.Distance(ca.Center, cb.Center) < ca.Radius + cb.Radius;
            if (a is BoxCollider2D ba && b is BoxCollider2D bb)
                return Math.Abs(ba.Center.x - bb.Center.x) < ba.Half.x + bb.Half.x && Math.Abs(ba.Center.y - bb.Center.y) < ba.Half.y + bb.Half.y;
            BoxCollider2D box = a as BoxCollider2D ?? (BoxCollider2D)b;
            CircleCollider2D circle = a as CircleCollider2D ?? (CircleCollider2D)b;
            Vector2 c = circle.Center, bc = box.Center, h = box.Half;
            var nearest = new Vector2(Math.Clamp(c.x, bc.x - h.x, bc.x + h.x), Math.Clamp(c.y, bc.y - h.y, bc.y + h.y));
            return Vector2.Distance(nearest, c) < circle.Radius;
        }

        /// <summary>Trigger messages for pairs of active colliders of which one is a trigger.</summary>
        internal static void Step()
        {
            List<Collider2D> cols = ActiveColliders();
            var now = new Dictionary<(int, int), (Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b))
                        now[(Math.Min(a.m_id, b.m_id), Math.Max(a.m_id, b.m_id))] = (a, b);
                }
            foreach (var pair in s_contacts.ToArray())
                if (!now.ContainsKey(pair.Key))
                {
                    s_contacts.Remove(pair.Key);
                    Send(pair.Value.Item1, pair.Value.Item2, "OnTriggerExit2D");
                }
            foreach (var pair in now)
                if (!s_contacts.ContainsKey(pair.Key))
                {
                    s_contacts[pair.Key] = pair.Value;
                    Send(pair.Value.Item1, pair.Value.Item2, "OnTriggerEnter2D");
                }
        }

        static void Send(Collider2D a, Collider2D b, string message)
        {
            Runtime.SendToObject(a.gameObject, message, b);
            Runtime.SendToObject(b.gameObject, message, a);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame, through the host's builder for the name.</summary>
        public static void LoadScene(string sceneName) => Runtime.RequestScene(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> m_listeners = new List<Action>();
            public void AddListener(Action call) => m_listeners.Add(call);

            /// <summary>Runs every listener; an exception is logged and the rest still run.</summary>
            public void Invoke()
            {
                foreach (Action call in m_listeners.ToArray())
                {
                    try { call(); }
                    catch (Exception e) { Runtime.LogException(e); }
                }
            }
        }
    }
}
