// Stand-in for the engine's player loop and its globals (UnityEngine): the host calls EngineHost to run
// frames of simulated time; Time, Application, Screen, Debug, Input and IMGUI read what the host sets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The frame loop that the host (the player, or a test) drives.</summary>
    public static class EngineHost
    {
        static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        internal static readonly List<WWW> pending = new List<WWW>();
        /// <summary>Exceptions thrown by behaviours; the engine logs them and goes on.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();
        /// <summary>Real time a frame waits for downloads in progress.</summary>
        public static int webWaitMilliseconds = 20;
        public static bool quitRequested { get; internal set; }

        internal static void Awaken(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.enabledCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enabledCalled = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.enabledCalled) return;
            b.enabledCalled = false;
            Call(b, "OnDisable");
        }

        internal static void Finish(Behaviour b, bool active)
        {
            if (active) Disable(b);
            if (b.awoken) Call(b, "OnDestroy");
        }

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (_methods.TryGetValue(key, out m)) return m;
            for (var t = type; m == null && t != null && t != typeof(Behaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return _methods[key] = m;
        }

        static void Call(Behaviour b, string name, object arg = null)
        {
            var m = Find(b.GetType(), name);
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                exceptions.Add(e.InnerException);
                Debug.LogError(e.InnerException.ToString());
            }
        }

        static List<Behaviour> Live()
        {
            return GameObject.all.ToList().SelectMany(g => g.components.OfType<Behaviour>().ToList()).ToList();
        }

        static void Each(List<Behaviour> list, string name)
        {
            foreach (var b in list)
                if (!b.destroyed && b.isActiveAndEnabled) Call(b, name);
        }

        /// <summary>One frame: Start, FixedUpdate, Update, coroutines, LateUpdate, OnGUI.</summary>
        public static void Frame()
        {
            Time.Advance();
            WaitForDownloads();
            var list = Live();
            foreach (var b in list)
            {
                if (b.started || b.destroyed || !b.isActiveAndEnabled) continue;
                b.started = true;
                Call(b, "Start");
            }
            // FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
            // times per frame on its own fixed timestep.
            Each(list, "FixedUpdate");
            Each(list, "Update");
            foreach (var mb in list.OfType<MonoBehaviour>())
            {
                if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                foreach (var co in mb.coroutines.ToList())
                {
                    try { co.Step(); }
                    catch (Exception e) { co.done = true; exceptions.Add(e); Debug.LogError(e.ToString()); }
                }
                mb.coroutines.RemoveAll(c => c.done);
            }
            Each(list, "LateUpdate");
            Each(list, "OnGUI");
            Input.EndFrame();
        }

        static void WaitForDownloads()
        {
            pending.RemoveAll(w => w.isDone);
            var deadline = DateTime.UtcNow.AddMilliseconds(webWaitMilliseconds);
            while (pending.Count > 0 && DateTime.UtcNow < deadline)
            {
                if (pending.All(w => w.isDone)) break;
                System.Threading.Thread.Sleep(1);
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>Runs frames until the condition holds; false when maxFrames pass first.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 6000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        public static void Pause(bool paused)
        {
            foreach (var b in Live()) Call(b, "OnApplicationPause", paused);
        }

        public static void Quit()
        {
            foreach (var b in Live()) Call(b, "OnApplicationQuit");
        }

        /// <summary>Destroys every object and sets time, input and state back to the start.</summary>
        public static void Reset()
        {
            foreach (var g in GameObject.all.ToList()) if (g.transform.parent == null) g.DestroyNow();
            GameObject.all.Clear();
            Time.Reset();
            Input.Reset();
            exceptions.Clear();
            webWaitMilliseconds = 20;
            quitRequested = false;
            Application.openedURL = null;
            AudioListener.pause = false;
            AndroidJavaObject.calls.Clear();
        }
    }

    public static class Time
    {
        public const float step = 1f / 60f;
        public static float time { get; private set; }
        public static float deltaTime { get { return step; } }
        public static float unscaledDeltaTime { get { return step; } }
        /// <summary>
        /// Equals the simulated clock, which advances 1/60 s per Frame call, unlike Unity, where
        /// realtimeSinceStartup follows the real clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
        public static int frameCount { get; private set; }
        internal static void Advance() { frameCount++; time = frameCount * step; }
        internal static void Reset() { frameCount = 0; time = 0; }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16
    }

    public static class Application
    {
        public static string streamingAssetsPath { get; set; }
        public static string persistentDataPath { get; set; }
        public static string dataPath { get; set; }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; }
        /// <summary>The last URL handed to the browser, which is not rebuilt.</summary>
        public static string openedURL { get; internal set; }
        public static void OpenURL(string url) { openedURL = url; Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Only sets quitRequested and sends no OnApplicationQuit, so frames keep running until the
        /// host stops, unlike Unity, where Quit ends the player.
        /// </summary>
        public static void Quit() { EngineHost.quitRequested = true; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Set by the host or a test; "down" states last one frame.</summary>
    public static class Input
    {
        static readonly bool[] _held = new bool[3], _down = new bool[3], _up = new bool[3];
        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static string inputString { get; set; } = "";
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButton(int button) { return _held[button]; }
        public static bool GetMouseButtonDown(int button) { return _down[button]; }
        public static bool GetMouseButtonUp(int button) { return _up[button]; }

        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed == _held[button]) return;
            _held[button] = pressed;
            if (pressed) _down[button] = true; else _up[button] = true;
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) _down[i] = _up[i] = false;
            inputString = "";
        }

        internal static void Reset()
        {
            EndFrame();
            for (int i = 0; i < 3; i++) _held[i] = false;
            touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>IMGUI: a button is true in the frame a click lands in its rect; a text field takes the
    /// typed text while it is the last field clicked.</summary>
    public static class GUI
    {
        static Rect? _focused;

        static bool ClickedIn(Rect r)
        {
            return Input.GetMouseButtonDown(0) && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        }

        /// <summary>
        /// Returns true in the frame the left button goes down inside the rect, whereas IMGUI's
        /// Button returns true when the button is released over it.
        /// </summary>
        public static bool Button(Rect position, string text) { return ClickedIn(position); }

        public static string TextField(Rect position, string text)
        {
            if (Input.GetMouseButtonDown(0)) _focused = ClickedIn(position) ? position : (_focused.Equals(position) ? null : _focused);
            if (!_focused.Equals(position)) return text;
            foreach (char c in Input.inputString)
                text = c == '\b' ? (text.Length > 0 ? text.Substring(0, text.Length - 1) : text) : text + c;
            return text;
        }
    }
}
