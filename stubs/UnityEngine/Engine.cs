// Stand-in for the game engine's player loop: MonoBehaviour messages, coroutines, Invoke and the
// frame loop that a host drives (load a scene, advance time in fixed frames, press a key, deliver
// a message). Not the engine: a plain replacement written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Unlike Unity, which refuses to start a coroutine on an inactive object, this overload
        /// does no activity check. The routine is added and takes its first step at once, whatever
        /// the object's state.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartRoutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        /// <summary>Starts the method of that name, private ones too, with or without its argument.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            // Unity refuses here too, but reports the refusal as an error. This stub only logs it
            // through Debug.Log.
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine '" + methodName + "' couldn't be started: " + name + " is inactive");
                return null;
            }
            return Engine.StartRoutine(this, Engine.Call(this, methodName, value) as IEnumerator, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.routines.Where(c => c.owner == this && c.name == methodName).ToList().ForEach(c => c.done = true);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Later(this, () => Engine.Call(this, methodName, null), time);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator body;
        internal int resumeFrame;
        internal float wakeAt;
        internal long waitOrder;
        internal bool endOfFrame, done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>The host's side: loads a scene, runs frames, presses keys and gets what the game hands it.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(float due, int frame, long order, Component target, Action action)> later = new List<(float, int, long, Component, Action)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static bool loading;
        static bool endPhase;
        static long order;
        static KeyCode? pendingKey;
        internal static KeyCode? keyDown;

        public const float FrameTime = 1f / 60f;
        public static int frameCount { get; private set; }
        public static bool hasQuit { get; private set; }

        /// <summary>Every line the game handed to the host: URLs opened, texts shared, log lines, the quit.</summary>
        public static readonly List<string> handed = new List<string>();
        public static Action<string> output;

        /// <summary>Empties the world, so that a new scene can be loaded as in a new run.</summary>
        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            routines.Clear();
            later.Clear();
            handed.Clear();
            frameCount = 0;
            Time.time = 0;
            hasQuit = false;
            pendingKey = keyDown = null;
        }

        /// <summary>
        /// Builds a scene: nothing runs while it is wired, then Awake and OnEnable run on every
        /// active behaviour, and Start before its first Update.
        /// </summary>
        public static void Load(Action build)
        {
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject root in objects.Where(g => g.transform.parent == null && g.activeSelf).ToList())
            {
                Activate(root, true);
            }
        }

        /// <summary>The scene's top objects, inactive ones too.</summary>
        public static List<GameObject> Roots()
        {
            return objects.Where(g => g.transform.parent == null).ToList();
        }

        public static void PressKey(KeyCode key)
        {
            pendingKey = key;
        }

        public static void Hand(string line)
        {
            handed.Add(line);
            output?.Invoke(line);
        }

        /// <summary>Lets game time pass in fixed frames.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !hasQuit; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frameCount++;
            // deltaTime is always the fixed FrameTime, and time grows by exactly that much each
            // frame. Unity measures the real elapsed time instead.
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            keyDown = pendingKey;
            pendingKey = null;
            foreach (Behaviour b in behaviours.ToList())
            {
                if (!b.started && b.awoken && Alive(b))
                {
                    b.started = true;
                    if (Call(b, "Start", null) is IEnumerator routine)
                    {
                        StartRoutine((MonoBehaviour)b, routine, null);
                    }
                }
            }
            var due = later.Where(l => l.frame < frameCount && l.due <= Time.time + 1e-4f).OrderBy(l => l.due).ThenBy(l => l.order).ToList();
            foreach (var call in due)
            {
                later.Remove(call);
                if (!(call.target?.destroyed ?? false))
                {
                    call.action();
                }
            }
            foreach (Behaviour b in behaviours.ToList())
            {
                if (b.started && Alive(b))
                {
                    Call(b, "Update", null);
                }
            }
            // Waits that end at the same time end in the order in which they began.
            foreach (Coroutine c in routines.Where(c => !c.endOfFrame && c.resumeFrame <= frameCount && Time.time >= c.wakeAt - 1e-4f)
                .OrderBy(c => c.wakeAt).ThenBy(c => c.waitOrder).ToList())
            {
                if (!c.done)
                {
                    Step(c);
                }
            }
            endPhase = true;
            foreach (Coroutine c in routines.ToList())
            {
                if (!c.done && c.endOfFrame && c.resumeFrame <= frameCount)
                {
                    Step(c);
                }
            }
            endPhase = false;
            routines.RemoveAll(c => c.done);
            foreach (Object target in destroyQueue.ToList())
            {
                Remove(target);
            }
            destroyQueue.Clear();
            keyDown = null;
        }

        /// <summary>OnApplicationQuit on every behaviour, then PlayerPrefs saved; the run ends.</summary>
        public static void Quit()
        {
            if (hasQuit)
            {
                return;
            }
            hasQuit = true;
            foreach (Behaviour b in behaviours.Where(b => b.awoken).ToList())
            {
                Call(b, "OnApplicationQuit", null);
            }
            PlayerPrefs.Save();
            Hand("quit");
        }

        internal static void Later(Component target, Action action, float delay)
        {
            later.Add((Time.time + delay, frameCount, order++, target, action));
        }

        static bool Alive(Behaviour b)
        {
            return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
        }

        internal static void Added(Component component)
        {
            if (component is Behaviour b)
            {
                behaviours.Add(b);
                if (!loading && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                    Call(b, "OnEnable", null);
                }
            }
        }

        internal static void Activate(GameObject go, bool on)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                if (on && !b.awoken && go.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                }
                if (b.awoken && b.enabled && go.activeInHierarchy == on)
                {
                    Call(b, on ? "OnEnable" : "OnDisable", null);
                }
                if (!on)
                {
                    routines.Where(c => c.owner == b).ToList().ForEach(c => c.done = true);
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf && child.gameObject.activeInHierarchy == on)
                {
                    Activate(child.gameObject, on);
                }
            }
        }

        static void Remove(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            if (target is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Activate(go, false);
                }
                foreach (Transform t in go.transform.Descendants().ToList())
                {
                    foreach (Component c in t.gameObject.components.ToList())
                    {
                        Remove(c);
                    }
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.parent = null;
                return;
            }
            Component component = (Component)target;
            if (component is Behaviour b)
            {
                if (b.awoken && Alive(b) && !component.gameObject.destroyed)
                {
                    Call(b, "OnDisable", null);
                }
                if (b.awoken)
                {
                    Call(b, "OnDestroy", null);
                }
                behaviours.Remove(b);
                routines.Where(c => c.owner == b).ToList().ForEach(c => c.done = true);
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            if (body == null)
            {
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, name = name, body = body };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.endOfFrame = false;
            try
            {
                if (!c.body.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Error(e);
                return;
            }
            object wait = c.body.Current;
            c.endOfFrame = wait is WaitForEndOfFrame;
            c.resumeFrame = c.endOfFrame && !endPhase ? frameCount : frameCount + 1;
            c.wakeAt = wait is WaitForSeconds w ? Time.time + w.seconds : 0;
            c.waitOrder = order++;
        }

        /// <summary>Calls a script's method by name, private ones too; returns what it returned, or null where it has none.</summary>
        internal static object Call(Behaviour target, string methodName, object value)
        {
            var key = (target.GetType(), methodName, value != null);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (value != null ? 1 : 0));
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, value != null ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException);
                return null;
            }
        }

        static void Error(Exception e)
        {
            Hand("error " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }
    }
}
