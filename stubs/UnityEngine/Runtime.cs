// Stand-in for the rest of the Unity engine that the game's scripts call: time, levels, input,
// the screen, PlayerPrefs, IMGUI, the log, resources and the Android-only parts. The host sets
// the input, the screen size and the platform; the art is not here, so textures are blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Game seconds since the run began: 0.02 a frame, times timeScale.</summary>
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        /// <summary>Set by the host; Android unless set.</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;

        /// <summary>Destroys the scene and builds scene index at the end of this frame.</summary>
        public static void LoadLevel(int index) => Engine.pendingLevel = index;

        /// <summary>Progress rises over ten frames, then the level loads as LoadLevel does.</summary>
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var operation = new AsyncOperation { level = index };
            Engine.loads.Add(operation);
            return operation;
        }

        public static void Quit() => Engine.QuitRequested = true;

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public class AsyncOperation
    {
        internal int level, steps;
        public bool isDone { get; internal set; }
        public float progress => steps / 10f;
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        /// <summary>Screen points, origin at the bottom left.</summary>
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>What the host set in Engine for this frame.</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.Keys.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && Engine.MouseHeld;
        public static Vector3 mousePosition => Engine.MousePosition;
        public static float GetAxis(string axisName) =>
            axisName == "Mouse X" ? Engine.MouseDelta.x : axisName == "Mouse Y" ? Engine.MouseDelta.y : 0;
        public static Touch[] touches => Engine.Touches;
        public static int touchCount => Engine.Touches.Length;
        public static Touch GetTouch(int index) => Engine.Touches[index];
    }

    /// <summary>
    /// Set by the host; 1280 x 720 unless set. As in Unity, reading it in a MonoBehaviour's
    /// constructor or field initializer raises a UnityException.
    /// </summary>
    public static class Screen
    {
        static int screenWidth = 1280, screenHeight = 720;

        public static int width { get => Read(screenWidth, "width"); set => screenWidth = value; }
        public static int height { get => Read(screenHeight, "height"); set => screenHeight = value; }

        static int Read(int size, string name) => Engine.constructing
            ? throw new UnityException($"get_{name} is not allowed to be called from a MonoBehaviour constructor (or instance field initializer), call it in Awake or Start instead.")
            : size;
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    /// <summary>Kept in a JSON file, as a device keeps them, so they outlive a run.</summary>
    public static class PlayerPrefs
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "PlayerPrefs.json");
        static Dictionary<string, string> values;
        static bool dirty;

        /// <summary>Where they are kept; setting it reads them from the new file.</summary>
        public static string FilePath
        {
            get => path;
            set { path = value; values = null; }
        }

        internal static Dictionary<string, string> Values =>
            values ??= File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();

        public static int GetInt(string key) => Values.TryGetValue(key, out var v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : 0;
        public static string GetString(string key) => Values.TryGetValue(key, out var v) && v.StartsWith("s:") ? v.Substring(2) : "";
        public static void SetInt(string key, int value) => Set(key, "i:" + value);
        public static void SetString(string key, string value) => Set(key, "s:" + value);

        static void Set(string key, string value)
        {
            if (Values.TryGetValue(key, out var old) && old == value)
                return;
            Values[key] = value;
            dirty = true;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, JsonSerializer.Serialize(Values));
            dirty = false;
        }

        /// <summary>Called at the end of each frame, so that what was set is kept even without Save.</summary>
        internal static void Flush()
        {
            if (dirty)
                Save();
        }
    }

    /// <summary>The engine's log is the standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    /// <summary>The device's activity indicator: there is none to show.</summary>
    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
    }

    public class AndroidJavaObject { }

    public class AndroidJavaClass : AndroidJavaObject { }

    /// <summary>The art is not here: a blank object of the type asked, named after the path.</summary>
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            var o = (Object)Activator.CreateInstance(systemTypeInstance);
            o.name = path;
            return o;
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture { }

    public class GUIText : Behaviour { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIStyle
    {
        public int fontSize;
        public float fixedWidth, fixedHeight;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
        public GUIStyle horizontalSlider = new GUIStyle();
        public GUIStyle horizontalSliderThumb = new GUIStyle();
    }

    /// <summary>
    /// Immediate-mode GUI in GUI points, origin at the top left. What is drawn in a frame is kept in
    /// Engine.Drawn and Engine.Buttons; a button is true in the frame the host's click falls in it,
    /// and the first such button takes the click.
    /// </summary>
    public static class GUI
    {
        public static GUISkin skin;

        public static void DrawTexture(Rect position, Texture image) => Engine.Drawn.Add((position, image));

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => DrawTexture(position, image);

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.Buttons.Add((position, skin == null ? -1 : Array.IndexOf(skin.customStyles, style)));
            if (Engine.Click is not Vector2 click || !position.Contains(click))
                return false;
            Engine.Click = null;
            return true;
        }
    }
}
