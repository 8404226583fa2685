// Stand-in for the Unity engine's player loop and scene loading, and the host's side of it: the
// host registers a builder for each scene, sets the input for a frame and runs frames; it can then
// read the scene, what IMGUI drew and the PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Builds the scene of each index; Application.loadedLevel is already set when it runs.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour target, MethodInfo method, float time)> invokes = new List<(MonoBehaviour, MethodInfo, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static int? pendingLevel;
        /// <summary>True while a script's constructor runs.</summary>
        internal static bool constructing;
        static int frameCount;

        // Input for the next frame, cleared after it.
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static bool MouseHeld;
        public static Vector3 MousePosition;
        public static Vector2 MouseDelta;
        public static Touch[] Touches = new Touch[0];
        /// <summary>A click at this GUI point.</summary>
        public static Vector2? Click;

        /// <summary>What IMGUI drew in the last frame: textures, and buttons with their custom style index.</summary>
        public static readonly List<(Rect rect, Texture texture)> Drawn = new List<(Rect, Texture)>();
        public static readonly List<(Rect rect, int style)> Buttons = new List<(Rect, int)>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;

        public static IReadOnlyList<GameObject> Objects => objects;

        public static IEnumerable<KeyValuePair<string, string>> Prefs => PlayerPrefs.Values.OrderBy(p => p.Key);

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float time;
        }

        /// <summary>Empties the scene and starts time again, keeping PlayerPrefs in the file at prefsPath.</summary>
        public static void Reset(string prefsPath)
        {
            ClearScene();
            Time.time = 0;
            Time.timeScale = 1;
            QuitRequested = false;
            ClearInput();
            PlayerPrefs.FilePath = prefsPath;
        }

        /// <summary>Destroys every object and builds scene index, as at the end of a frame.</summary>
        public static void LoadLevel(int index)
        {
            if (!Scenes.TryGetValue(index, out var build))
            {
                pendingLevel = null;
                Debug.Log($"Level {index} couldn't be loaded: it is not registered");
                return;
            }
            ClearScene();
            Application.loadedLevel = index;
            build();
        }

        static void ClearScene()
        {
            foreach (var o in objects.ToList())
                o.DestroyNow();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            loads.Clear();
            pendingLevel = null;
        }

        /// <summary>
        /// One frame: Awake for the behaviours new to it on active objects, Start for the enabled ones
        /// new to it, then for those started, Update, the due Invokes and coroutine steps,
        /// the animations, OnGUI, then the due Destroys and a pending level load.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => b && b.gameObject.activeInHierarchy && !b.awake))
            {
                b.awake = true;
                Call(b, "Awake");
            }
            foreach (var b in behaviours.Where(b => Live(b) && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in behaviours.Where(b => Live(b) && b.started))
                Call(b, "Update");

            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.target)
                    Call(due.target, due.method);
            }
            foreach (var r in routines.Where(r => r.frame <= frameCount && r.time <= Time.time).ToList())
                Step(r);

            foreach (var a in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Animation>()).Where(a => a.enabled).ToList())
                a.Advance(Time.deltaTime);

            Drawn.Clear();
            Buttons.Clear();
            foreach (var b in behaviours.Where(b => Live(b) && b.started))
                Call(b, "OnGUI");

            foreach (var due in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(due);
                if (due.target)
                    due.target.DestroyNow();
            }
            foreach (var load in loads.ToList())
                if (++load.steps >= 10)
                {
                    load.isDone = true;
                    pendingLevel = load.level;
                }
            if (pendingLevel is int level)
                LoadLevel(level);
            ClearInput();
            PlayerPrefs.Flush();
        }

        static bool Live(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static void ClearInput()
        {
            Keys.Clear();
            MouseHeld = false;
            MouseDelta = default;
            Touches = new Touch[0];
            Click = null;
        }

        static MethodInfo Method(Type type, string name) =>
            type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);

        static void Call(MonoBehaviour target, string name)
        {
            var method = Method(target.GetType(), name);
            if (method != null)
                Call(target, method);
        }

        /// <summary>As in Unity, an exception in a script goes to the log and the frame goes on.</summary>
        static void Call(MonoBehaviour target, MethodInfo method)
        {
            try
            {
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log($"{e.InnerException.GetType().Name} in {target.GetType().Name}.{method.Name}: {e.InnerException.Message}\n{e.InnerException.StackTrace}");
            }
        }

        internal static void Invoke(MonoBehaviour target, string name, float delay)
        {
            var method = Method(target.GetType(), name);
            if (method == null)
                Debug.Log($"Trying to Invoke method: {target.GetType().Name}.{name} couldn't be called.");
            else
                invokes.Add((target, method, Time.time + delay));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
            return new Coroutine();
        }

        /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds waits game time.</summary>
        static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.owner && r.owner.gameObject.activeInHierarchy && r.steps.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log($"{e.GetType().Name} in a coroutine of {r.owner.GetType().Name}: {e.Message}");
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount + 1;
            r.time = r.steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            if (target)
                destroys.Add((target, Time.time + delay));
        }
    }
}
