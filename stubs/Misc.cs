// Stand-in for the engine's services the scripts call: time, input, saved prefs, logging, screen,
// immediate-mode GUI, gizmos, application, inspector attributes, animator, audio, camera, renderers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = 0;
            timeScale = 1;
        }
    }

    public enum KeyCode { LeftControl }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>
        /// An axis never set reads 0 here, while Unity throws an ArgumentException for an axis name
        /// that is not set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        // Host side: the typed or test input.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void SetKey(KeyCode key, bool isDown)
        {
            if (!isDown) held.Remove(key);
            else if (held.Add(key)) pressed.Add(key);
        }

        // A key that went down holds GetKeyDown for the next frame.
        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame() => down.Clear();

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            pressed.Clear();
            down.Clear();
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the run, while Unity's PlayerPrefs are written
        /// to disk and kept between launches.
        /// </summary>
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key) => prefs.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message, Object context) => Console.Error.WriteLine(message);
        /// <summary>
        /// Draws nothing, where Unity draws the ray in the scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 whatever the window, unlike Unity, which reports the current
        /// screen size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        // What was drawn in the last frame, for the host to read.
        public static readonly List<string> labels = new List<string>();
        /// <summary>
        /// Ignores position and style and only records the text.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
    }

    public static class Gizmos
    {
        public static readonly List<(Vector3 from, Vector3 to)> lines = new List<(Vector3, Vector3)>();
        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to));
    }

    public static class Application
    {
        public static bool hasQuit { get; internal set; }
        /// <summary>
        /// Only sets hasQuit, where Unity closes the player.
        /// </summary>
        public static void Quit() => hasQuit = true;
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class Space : Attribute { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class Header : Attribute
    {
        public Header(string header) { }
    }

    public class Range : Attribute
    {
        public Range(float min, float max) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Stores any name, where Unity logs a warning when the controller has no parameter of that
        /// name.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class AudioClip : Object
    {
        public readonly float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float until;
        bool paused;

        // The last clip played, for the host to read.
        public AudioClip lastPlayed { get; private set; }
        public bool isPlaying => !paused && Engine.realTime < until;

        public void Play()
        {
            if (clip != null) Sound(clip);
        }

        public void PlayOneShot(AudioClip oneShot) => Sound(oneShot);
        public void Pause() => paused = true;

        void Sound(AudioClip played)
        {
            lastPlayed = played;
            paused = false;
            until = Engine.realTime + (played is null ? 0 : played.length);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Objects.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        // Enabled, active, and inside the main camera's view (60 degree field, screen aspect).
        public bool isVisible
        {
            get
            {
                Camera cam = Camera.main;
                if (!enabled || !gameObject.activeInHierarchy || cam == null) return false;
                Vector3 p = Quaternion.Inverse(cam.transform.rotation) * (transform.position - cam.transform.position);
                float half = (float)Math.Tan(30 * Mathf.Deg2Rad) * p.z;
                // Only the object's position is tested, not the renderer's bounds, so an object
                // whose centre is out of view reads false even when part of it shows; Unity also
                // counts views from any camera, including the scene view.
                return p.z > 0 && Math.Abs(p.y) <= half && Math.Abs(p.x) <= half * Screen.width / Screen.height;
            }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class AsyncOperation
    {
        internal readonly int scene;
        internal int steps;
        internal AsyncOperation(int scene) { this.scene = scene; }
        public float progress => steps / 10f;
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation(sceneBuildIndex);
            loading.Add(op);
            return op;
        }

        // Progress rises by 0.1 a frame and holds at 0.9 until activation is allowed.
        internal static void Tick()
        {
            foreach (var op in loading.ToList())
            {
                op.steps = Math.Min(op.steps + 1, 9);
                if (!op.allowSceneActivation || op.steps < 9) continue;
                loading.Remove(op);
                op.isDone = true;
                Engine.LoadScene(op.scene);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}
