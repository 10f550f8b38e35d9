// Stand-in for Unity's renderers, GUI elements, audio, animation, particles, lights and devices (Input, Screen, Application, PlayerPrefs, Debug, GUI, Cursor): keeps state, draws and plays nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        // One material per renderer, made on first use, as renderer.material does in Unity.
        public Material material { get { return mat ?? (mat = new Material { name = "Default-Material (Instance)" }); } set { mat = value; } }
    }

    public class LineRenderer : Renderer
    {
        public bool useWorldSpace = true;
        public Color startColor = Color.white, endColor = Color.white;
        public float startWidth = 1f, endWidth = 1f;
        public List<Vector3> positions = new List<Vector3>();

        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetVertexCount(int count)
        {
            if (count < 0) count = 0;
            if (positions.Count > count) positions.RemoveRange(count, positions.Count - count);
            while (positions.Count < count) positions.Add(Vector3.zero);
        }
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= positions.Count) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            positions[index] = position;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class GUIElement : Behaviour { }

    public class GUIText : GUIElement
    {
        public string text = "";
        public int fontSize;
        public Vector2 pixelOffset;
        public Color color = Color.white;
        public TextAlignment alignment = TextAlignment.Left;
    }

    public class GUITexture : GUIElement
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
        public Texture texture;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool isPlaying;
        public int playCount;
        public AudioClip lastClip;

        /// <summary>
        /// Play only sets flags and counters, and nothing clears isPlaying, so it stays true after
        /// the clip would end; Unity plays the sound and sets isPlaying back to false when it
        /// finishes.
        /// </summary>
        public void Play() { isPlaying = true; playCount++; lastClip = clip; }
    }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        public List<string> clipNames = new List<string>();
        List<AnimationClip> clips = new List<AnimationClip>();
        public List<string> played = new List<string>();
        public string lastPlayed;
        public bool isPlaying;

        public void AddClip(AnimationClip clip, string newName)
        {
            int i = clipNames.IndexOf(newName);
            if (i >= 0) clips[i] = clip;
            else { clipNames.Add(newName); clips.Add(clip); }
        }
        public bool Play(string animation) { Record(animation); return clipNames.Contains(animation); }
        public void CrossFade(string animation) { Record(animation); }
        public void PlayQueued(string animation, QueueMode queue) { Record(animation); }

        /// <summary>
        /// isPlaying is never cleared here, while Unity's Animation.isPlaying turns false once no
        /// animation is running.
        /// </summary>
        void Record(string animation) { lastPlayed = animation; played.Add(animation); isPlaying = true; }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f, startLifetime = 5f;
        public bool isPlaying = true, isPaused;   // plays on awake, as Unity's particle systems do by default
        public int clearCount;

        public void Play() { isPlaying = true; isPaused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
        /// <summary>
        /// Clear only counts calls in this stub; Unity's Clear removes every live particle.
        /// </summary>
        public void Clear() { clearCount++; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class GUISkin : Object { }

    public static class GUI
    {
        public static readonly List<string> drawn = new List<string>();
        public static int depth { get; set; }
        static GUISkin current;
        public static GUISkin skin { get { return current ?? (current = new GUISkin { name = "Default" }); } set { current = value; } }

        // Host: clears what the last OnGUI pass drew.
        public static void BeginFrame() { drawn.Clear(); }

        /// <summary>
        /// Label and Box only add their text to drawn and put nothing on screen, unlike Unity,
        /// which draws them.
        /// </summary>
        public static void Label(Rect position, string text) { drawn.Add(text); }
        public static void Box(Rect position, string text) { drawn.Add(text); }
        /// <summary>
        /// This stub always returns false, so code behind a button never runs; Unity returns true
        /// when the user clicks the button.
        /// </summary>
        public static bool Button(Rect position, Texture image) { return false; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        /// <summary>
        /// Draws nothing in this stub; Unity draws the sphere in the Scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static Texture2D texture { get; private set; }
        public static Vector2 hotspot { get; private set; }
        public static CursorMode mode { get; private set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { Cursor.texture = texture; Cursor.hotspot = hotspot; mode = cursorMode; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;
        public static bool lockCursor { get; set; }
    }

    public static class Application
    {
        public static object loadedLevelRequested { get; private set; }
        public static readonly List<object> levelsRequested = new List<object>();
        public static int levelCount { get; set; } = 21;
        public static bool isLoadingLevel { get; set; }

        /// <summary>
        /// Only records the index, or logs an error when it is out of range; unlike Unity, no scene
        /// is loaded or unloaded.
        /// </summary>
        public static void LoadLevel(int index)
        {
            if (!CanStreamedLevelBeLoaded(index)) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
            Request(index);
        }
        public static bool CanStreamedLevelBeLoaded(int levelIndex) { return levelIndex >= 0 && levelIndex < levelCount; }

        static void Request(object level) { loadedLevelRequested = level; levelsRequested.Add(level); }

        // Host: forgets the levels asked for.
        public static void Reset()
        {
            loadedLevelRequested = null;
            levelsRequested.Clear();
            levelCount = 21;
            isLoadingLevel = false;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory only while the process runs; Unity's PlayerPrefs keeps them on
        /// disk between sessions.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        // Every logged line, warnings prefixed "Warning: ", errors and exceptions "Error: ". Nothing goes to the console.
        public static readonly List<string> lines = new List<string>();
        public static event Action<string> logged;

        public static void Log(object message) { Write(Text(message)); }
        public static void LogError(object message) { Write("Error: " + Text(message)); }

        /// <summary>
        /// DrawLine and DrawRay draw nothing here; Unity draws them in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        static string Text(object message) { return message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture); }
        static void Write(string line) { lines.Add(line); logged?.Invoke(line); }
    }

    public static class Input
    {
        class Switches
        {
            public readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
            public void Set(string name, bool on)
            {
                if (on) { if (held.Add(name)) down.Add(name); }
                else if (held.Remove(name)) up.Add(name);
            }
            public void EndFrame() { down.Clear(); up.Clear(); }
            public void Clear() { held.Clear(); EndFrame(); }
        }

        static readonly Switches keys = new Switches(), buttons = new Switches();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        // Unity's default input manager: the keys and mouse buttons behind each virtual button.
        static readonly Dictionary<string, string[]> buttonKeys = new Dictionary<string, string[]>
        {
            ["Fire1"] = new[] { "mouse 0", "left ctrl" },
            ["Fire2"] = new[] { "mouse 1", "left alt" },
            ["Fire3"] = new[] { "mouse 2", "left cmd" },
            ["Jump"] = new[] { "space" },
        };
        // Axes that are deltas of one frame: EndFrame sets them back to 0.
        static readonly string[] frameAxes = { "Mouse X", "Mouse Y", "Mouse ScrollWheel" };

        static Input() { Reset(); }

        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// An unknown key name gives false here, where Unity throws an ArgumentException.
        /// </summary>
        public static bool GetKey(string name) { return keys.held.Contains(Key(name)); }
        public static bool GetKeyUp(string name) { return keys.up.Contains(Key(name)); }
        public static bool GetKey(KeyCode key) { return GetKey(KeyName(key)); }
        public static bool GetKeyUp(KeyCode key) { return GetKeyUp(KeyName(key)); }

        /// <summary>
        /// A button with no host state and no default keys gives false here; Unity throws an
        /// ArgumentException for a button that is not set up in the input manager.
        /// </summary>
        public static bool GetButton(string name) { return Sources(name).Any(s => s.Item1.held.Contains(s.Item2)); }
        public static bool GetButtonDown(string name) { return Sources(name).Any(s => s.Item1.down.Contains(s.Item2)); }
        public static bool GetButtonUp(string name) { return !GetButton(name) && Sources(name).Any(s => s.Item1.up.Contains(s.Item2)); }

        // A value the host set wins; otherwise "Horizontal" and "Vertical" follow the arrow keys and WASD, at once (no smoothing).
        public static float GetAxis(string name)
        {
            if (axes.TryGetValue(name, out float v) && v != 0f) return v;
            if (name == "Horizontal") return Held("right", "d") - Held("left", "a");
            if (name == "Vertical") return Held("up", "w") - Held("down", "s");
            // An unknown axis gives 0 here, where Unity throws an ArgumentException.
            return 0f;
        }

        // Host API.
        public static void SetKey(KeyCode key, bool down) { keys.Set(KeyName(key), down); }
        public static void SetKey(string name, bool down) { keys.Set(Key(name), down); }
        public static void SetButton(string name, bool down) { buttons.Set(name, down); }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void Reset()
        {
            keys.Clear();
            buttons.Clear();
            axes.Clear();
            mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        }
        // Called by the player loop after each frame: Down and Up last the one frame that follows the change.
        public static void EndFrame()
        {
            keys.EndFrame();
            buttons.EndFrame();
            foreach (string a in frameAxes) axes.Remove(a);
        }

        // Unity's name of a key, as GetKey(string) takes it: "a", "0", "space", "left shift", "up", "mouse 0".
        public static string KeyName(KeyCode key)
        {
            int k = (int)key;
            if (k >= (int)KeyCode.A && k <= (int)KeyCode.Z || k >= (int)KeyCode.Alpha0 && k <= (int)KeyCode.Alpha9) return ((char)k).ToString();
            if (k >= (int)KeyCode.Keypad0 && k <= (int)KeyCode.Keypad9) return "[" + (k - (int)KeyCode.Keypad0) + "]";
            if (k >= (int)KeyCode.F1 && k <= (int)KeyCode.F12) return "f" + (k - (int)KeyCode.F1 + 1);
            if (k >= (int)KeyCode.Mouse0 && k <= (int)KeyCode.Mouse6) return "mouse " + (k - (int)KeyCode.Mouse0);
            switch (key)
            {
                case KeyCode.Backspace: return "backspace";
                case KeyCode.Tab: return "tab";
                case KeyCode.Return: return "return";
                case KeyCode.Pause: return "pause";
                case KeyCode.Escape: return "escape";
                case KeyCode.Space: return "space";
                case KeyCode.Delete: return "delete";
                case KeyCode.KeypadEnter: return "enter";
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.RightArrow: return "right";
                case KeyCode.LeftArrow: return "left";
                case KeyCode.Insert: return "insert";
                case KeyCode.Home: return "home";
                case KeyCode.End: return "end";
                case KeyCode.PageUp: return "page up";
                case KeyCode.PageDown: return "page down";
                case KeyCode.RightShift: return "right shift";
                case KeyCode.LeftShift: return "left shift";
                case KeyCode.RightControl: return "right ctrl";
                case KeyCode.LeftControl: return "left ctrl";
                case KeyCode.RightAlt: return "right alt";
                case KeyCode.LeftAlt: return "left alt";
                case KeyCode.LeftCommand: return "left cmd";
                case KeyCode.RightCommand: return "right cmd";
                default: return key.ToString().ToLowerInvariant();
            }
        }

        static string Key(string name) { return name.ToLowerInvariant(); }
        static float Held(string a, string b) { return keys.held.Contains(a) || keys.held.Contains(b) ? 1f : 0f; }
        static IEnumerable<Tuple<Switches, string>> Sources(string button)
        {
            yield return Tuple.Create(buttons, button);
            if (buttonKeys.TryGetValue(button, out string[] ks))
                foreach (string k in ks) yield return Tuple.Create(keys, k);
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter = 271,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, RightCommand = 309, LeftCommand = 310,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
    }

    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum TextAlignment { Left, Center, Right }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert { }
}
