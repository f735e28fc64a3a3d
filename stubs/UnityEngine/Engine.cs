// Stand-in for the Unity engine's player loop. Engine is the host-side surface: example/ and the
// tests use it to register scenes, make prefabs, step frames and press keys. The game never calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal int startFrame;
        internal bool stopped;
        internal bool done;
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// isDone starts true and nothing here sets it false, so a coroutine that yields an
        /// AsyncOperation resumes on the next frame; in Unity it stays false until the operation
        /// finishes.
        /// </summary>
        public bool isDone = true;
    }

    public static class Engine
    {
        internal struct PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        private sealed class Wait
        {
            public float until;
            public bool realtime;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static bool building;
        internal static bool makingPrefab;
        private static readonly Dictionary<(Type, string, int), MethodInfo> messageCache = new Dictionary<(Type, string, int), MethodInfo>();
        private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        private static int pendingScene = -1;
        internal static int activeScene = -1;
        public static int frameCount;
        public static bool quitRequested;

        public const double FrameTime = 1.0 / 60.0;

        public static void RegisterScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < scenes.Count ? scenes[index].name : "";
        }

        internal static void RequestScene(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            // An unknown name throws ArgumentException here, whereas Unity only logs this message
            // as an error and loads nothing.
            if (index < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            pendingScene = index;
        }

        internal static void RequestScene(int index)
        {
            pendingScene = index;
        }

        /// <summary>Makes a prefab: objects created inside stay out of every scene until instantiated.</summary>
        public static GameObject Prefab(Func<GameObject> make)
        {
            bool was = makingPrefab;
            makingPrefab = true;
            try
            {
                return make();
            }
            finally
            {
                makingPrefab = was;
            }
        }

        /// <summary>Starts the application: loads the first scene at once, then sends OnApplicationPause(false) as the player does at start.</summary>
        public static void Launch(string name)
        {
            RequestScene(name);
            LoadPendingScene();
            Broadcast("OnApplicationPause", false);
        }

        /// <summary>Forgets every object, scene and pending call: a new world for the next run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            scenes.Clear();
            pendingScene = -1;
            activeScene = -1;
            frameCount = 0;
            quitRequested = false;
            Time.Reset();
            Input.Reset();
            Animator.events.Clear();
        }

        internal static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (messageCache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            messageCache[key] = found;
            return found;
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            if (!(c is Behaviour) || c.destroyed) return;
            MethodInfo m = FindMessage(c.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                object result = m.Invoke(c, args.Length == 0 ? null : args);
                // Any message that returns an IEnumerator is run as a coroutine here, Awake and
                // Update included, while Unity does this only for Start and some event messages.
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        internal static void LogException(Exception e)
        {
            string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            // Only the exception's type, message and first stack line are written, with
            // Console.WriteLine, whereas Unity logs the whole stack trace.
            Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n  " + where);
        }

        internal static void Wake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            Send(c, "Awake");
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy && !c.destroyed) Send(c, "OnEnable");
        }

        internal static void WakeTree(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform child in go.transform.children.ToArray()) WakeTree(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (go.isPrefab || building) return;
            if (active)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.awoken) Wake(c);
                    else if (c is Behaviour b && b.enabled) Send(c, "OnEnable");
                }
            }
            else
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c.awoken && c is Behaviour b && b.enabled) Send(c, "OnDisable");
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.Dead(obj)) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
                go.destroyed = true;
                objects.Remove(go);
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
            }
            else if (obj is Component comp)
            {
                DestroyComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.components.Remove(comp);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (c.awoken && active && c is Behaviour b && b.enabled) Send(c, "OnDisable");
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
            coroutines.RemoveAll(r => ReferenceEquals(r.owner, c));
            invokes.RemoveAll(i => ReferenceEquals(i.owner, c));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name = null)
        {
            Coroutine co = new Coroutine { owner = owner, root = routine, name = name, startFrame = frameCount };
            co.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static bool Ready(Coroutine co)
        {
            object w = co.waitingFor;
            if (w == null) return co.startFrame < frameCount;
            if (w is Wait wait) return (wait.realtime ? Time.realtimeSinceStartup : Time.time) >= wait.until - 1e-4f;
            if (w is Coroutine other) return other.done || other.stopped;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        private static void Advance(Coroutine co)
        {
            while (true)
            {
                if (co.stopped || co.owner.destroyed) break;
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    co.done = true;
                    break;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                        break;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                if (y is WaitForSeconds ws) co.waitingFor = new Wait { until = Time.time + ws.seconds };
                else if (y is WaitForSecondsRealtime wr) co.waitingFor = new Wait { until = Time.realtimeSinceStartup + wr.seconds, realtime = true };
                else co.waitingFor = y;
                co.startFrame = frameCount;
                break;
            }
            if (co.done || co.stopped) coroutines.Remove(co);
        }

        private static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) yield return mb;
            }
        }

        /// <summary>Sends a message to every active behaviour (OnApplicationPause, OnApplicationQuit).</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in LiveBehaviours()) Send(mb, message, args);
        }

        /// <summary>Quits the application: OnApplicationQuit to every behaviour, then every object goes.</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentTransform == null) DestroyNow(go);
        }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Step()
        {
            // The behaviour loops below send Start, Update and LateUpdate, and none of them sends
            // FixedUpdate, which Unity calls on its fixed timestep.
            frameCount++;
            Time.Advance(FrameTime);
            Input.BeginFrame();
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (!mb.started && mb.enabled)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.started && mb.enabled) Send(mb, "Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.stopped && !co.done && Ready(co)) Advance(co);
            coroutines.RemoveAll(c => c.stopped || c.done);
            foreach (PendingInvoke inv in invokes.ToArray())
            {
                if (inv.at > Time.time + 1e-4f || !invokes.Contains(inv)) continue;
                invokes.Remove(inv);
                if (!inv.owner.destroyed) Send(inv.owner, inv.method);
            }
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.started && mb.enabled) Send(mb, "LateUpdate");
            Animator.RunEvents();
            Physics2D.TriggerPass();
            foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            Input.EndFrame();
            if (pendingScene >= 0) LoadPendingScene();
        }

        private static void LoadPendingScene()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentTransform == null && !go.kept) DestroyNow(go);
            activeScene = index;
            int first = objects.Count;
            building = true;
            try
            {
                scenes[index].build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.GetRange(first, objects.Count - first).ToArray())
                if (go.transform.parentTransform == null) WakeTree(go);
            Broadcast("OnLevelWasLoaded", index);
        }
    }
}
