// Stand-in for UnityEngine's runtime services and built-in components (Time, Input, Screen,
// Application, Debug, Resources, yield instructions, Animator, colliders, camera, canvas, audio,
// sprites and textures), written from the scripts' calls. Headless: nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using UnityStandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.time;
        /// <summary>
        /// This returns the same clock as Time.time, while Unity's realtimeSinceStartup counts real
        /// time regardless of the game clock's time scale.
        /// </summary>
        public static float realtimeSinceStartup => (float)Engine.time;
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static void Clear() { held.Clear(); down.Clear(); up.Clear(); }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        /// <summary>Set by the host: a key goes down or up before the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static float GetAxis(string axisName)
        {
            // The result is -1, 0 or 1 at once from the arrow and WASD keys, with opposite keys
            // held together giving 0, like Unity's GetAxisRaw; Unity's GetAxis eases towards these
            // values over several frames.
            if (axisName == "Horizontal")
                return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1f : 0f);
            if (axisName == "Vertical")
                return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1f : 0f);
            // An axis name other than the two above gives 0 here, where Unity throws for an axis
            // that is not set up.
            return 0f;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1920 by 1080 unless set from inside this assembly, while Unity
        /// reports the actual window size.
        /// </summary>
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, WebGLPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        /// <summary>There is no browser here: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/PATH.txt beside the program.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
            // Only TextAsset is loaded, and only from a .txt file; any other type gives null here,
            // where Unity also loads other asset types and other text extensions.
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file)) return null;
            return (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        readonly Func<bool> done;
        internal Coroutine(Func<bool> done) { this.done = done; }
        internal bool IsDone() => done();
    }

    /// <summary>Only a type name that a script's using needs.</summary>
    public class GraphicsBuffer { }

    /// <summary>A blank placeholder picture with a name and a pixel size.</summary>
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public sealed class Sprite : Object
    {
        public Rect rect { get; }
        public Sprite(string name, int width, int height) { this.name = name; rect = new Rect(0, 0, width, height); }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }
    public sealed class AudioSource : Behaviour
    {
        /// <summary>No sound here: the clip played last is remembered.</summary>
        public AudioClip lastPlayed { get; private set; }
        public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                    if (((Camera)o).enabled && ((Camera)o).CompareTag("MainCamera")) return (Camera)o;
                return null;
            }
        }
    }

    public sealed class Canvas : Behaviour
    {
        [SerializeField] Camera m_Camera;
        public Camera worldCamera { get => m_Camera; set => m_Camera = value; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        [SerializeField] bool m_BlocksRaycasts = true;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
    }

    /// <summary>No animation controller here: the current state's time advances over a clip length the scene sets.</summary>
    public sealed class Animator : Behaviour
    {
        [SerializeField] public float clipLength = 1f;
        public string state { get; private set; } = "";
        public string lastTrigger { get; private set; } = "";
        float normalizedTime;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            state = stateName;
            this.normalizedTime = normalizedTime;
        }
        public void SetTrigger(string name) { lastTrigger = name; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
        public void Rebind() { state = ""; normalizedTime = 0; lastTrigger = ""; floats.Clear(); }
        public void Update(float deltaTime) { if (clipLength > 0) normalizedTime += deltaTime / clipLength; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { length = clipLength, normalizedTime = normalizedTime };
    }

    public class Collider2D : Behaviour { }

    /// <summary>Its box is the object's rect unless a size is set, scaled by the object's scale.</summary>
    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size;
        [SerializeField] Vector2 m_Offset;
        public Vector2 size { get => m_Size; set => m_Size = value; }
        public Vector2 offset { get => m_Offset; set => m_Offset = value; }
        internal Vector2 WorldSize()
        {
            Vector2 s = m_Size == Vector2.zero && transform is RectTransform rt ? rt.rect.size : m_Size;
            return new Vector2(s.x * Math.Abs(transform.localScale.x), s.y * Math.Abs(transform.localScale.y));
        }
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    /// <summary>Maps between screen points and the UI's world positions, as the pointer clicks do.</summary>
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => Engine.ToScreen(cam, worldPoint);
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The local point is the world point minus the rect's world position, with no rotation
            // or scale applied, and true is returned in every case; Unity returns false when the
            // screen ray misses the rect's plane.
            localPoint = Engine.ToWorld(cam, screenPoint) - (Vector2)rect.position;
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 local);
            return rect.rect.Contains(local);
        }
    }
}
