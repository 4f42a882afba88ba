// Stand-in for the Unity engine (UnityEngine): the frame loop (Engine), life-cycle messages, Time, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Drives the stand-in: frames, scene objects, reset. Not part of the real engine.</summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();    // creation order
        internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        internal static int assetDepth;     // > 0 while a prefab is built: new objects are assets
        internal static bool building;      // true while a scene builder runs: no life-cycle messages
        internal static long frame;

        /// <summary>Destroys every scene object and clears time, input and pending work; loaded assets stay, as in a running game.</summary>
        public static void Reset()
        {
            SceneManager.pending = null;
            building = false;
            assetDepth = 0;
            foreach (GameObject g in Roots())
                DestroyNow(g);
            sceneObjects.Clear();
            destroys.Clear();
            Scheduler.Clear();
            Time.Reset();
            Input.Release();
            SceneManager.activeName = "";
            frame = 0;
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            frame++;
            Time.BeginFrame();
            Input.BeginFrame();
            // FixedUpdate and Physics.Simulate run once per frame with the frame's delta time.
            // Unity instead steps them zero or more times per frame at Time.fixedDeltaTime. Start
            // runs only after this loop, so a behaviour enabled this frame gets its first
            // FixedUpdate next frame, whereas Unity calls Start before the first FixedUpdate.
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (Running(mb))
                    Messages.Send(mb, "FixedUpdate");
            }
            Physics.Simulate(Time.deltaTime);
            RunStarts();
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (Running(mb))
                    Messages.Send(mb, "Update");
            }
            Scheduler.RunDue();
            foreach (Animator animator in Components<Animator>())
                animator.Advance(Time.deltaTime);
            Scheduler.RunEndOfFrame();
            RunDestroys();
            SceneManager.LoadPending();
        }

        /// <summary>Runs frames until that much unscaled time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
            for (int i = 0; i < frames; i++)
                Step();
        }

        /// <summary>Root objects of the active scene, in creation order.</summary>
        public static IEnumerable<GameObject> Roots()
        {
            return sceneObjects.Where(g => !g.destroyed && g.transform.parentValue == null).ToList();
        }

        /// <summary>Components of type T on active-in-hierarchy objects of the scene, enabled or not.</summary>
        internal static IEnumerable<T> Active<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject g in sceneObjects)
            {
                if (g.destroyed || !g.activeInHierarchy)
                    continue;
                foreach (Component c in g.components)
                {
                    if (c is T)
                        list.Add((T)c);
                }
            }
            return list;
        }

        // Components of type T on every scene object, active or not.
        internal static List<T> Components<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject g in sceneObjects)
            {
                foreach (Component c in g.components)
                {
                    if (c is T && !c.destroyed)
                        list.Add((T)c);
                }
            }
            return list;
        }

        private static readonly Dictionary<Type, int> executionOrders = new Dictionary<Type, int>();

        // By DefaultExecutionOrder, then in scene order.
        private static List<MonoBehaviour> Behaviours()
        {
            return Components<MonoBehaviour>().OrderBy(mb => ExecutionOrder(mb.GetType())).ToList();
        }

        private static int ExecutionOrder(Type type)
        {
            int order;
            if (!executionOrders.TryGetValue(type, out order))
            {
                var attribute = (DefaultExecutionOrder)Attribute.GetCustomAttribute(type, typeof(DefaultExecutionOrder));
                executionOrders[type] = order = attribute == null ? 0 : attribute.order;
            }
            return order;
        }

        private static bool Running(MonoBehaviour mb)
        {
            return mb.live && mb.started && !mb.destroyed;
        }

        // Objects of prefabs, and of a scene while its builder runs, get no messages.
        internal static bool Live(GameObject g)
        {
            return !g.isAsset && !building;
        }

        /// <summary>After a change that may (de)activate objects under g: Awake of the newly active, then OnEnable/OnDisable.</summary>
        internal static void Activate(GameObject g)
        {
            if (!Live(g))
                return;
            var list = new List<MonoBehaviour>();
            CollectBehaviours(g, list);
            WakeAndEnable(list);
        }

        // After a scene builder: the whole scene, all Awakes before all OnEnables.
        internal static void ActivateScene()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in Roots())
                CollectBehaviours(root, list);
            WakeAndEnable(list);
        }

        private static void WakeAndEnable(List<MonoBehaviour> list)
        {
            foreach (MonoBehaviour mb in list)
            {
                if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.awoken = true;
                    Messages.Send(mb, "Awake");
                }
            }
            foreach (MonoBehaviour mb in list)
                Refresh(mb);
        }

        /// <summary>Sends OnEnable or OnDisable when the behaviour's enabled-and-active state changed; stops coroutines of inactive objects.</summary>
        internal static void Refresh(MonoBehaviour mb)
        {
            if (!Live(mb.gameObject))
                return;
            bool active = mb.gameObject.activeInHierarchy;
            if (!active)
                Scheduler.Stop(mb, null);
            bool want = mb.awoken && active && mb.enabledValue && !mb.destroyed;
            if (want == mb.live)
                return;
            mb.live = want;
            Messages.Send(mb, want ? "OnEnable" : "OnDisable");
        }

        private static void CollectBehaviours(GameObject g, List<MonoBehaviour> list)
        {
            foreach (Component c in g.components)
            {
                if (c is MonoBehaviour)
                    list.Add((MonoBehaviour)c);
            }
            foreach (Transform child in g.transform.children.ToArray())
                CollectBehaviours(child.gameObject, list);
        }

        private static void CollectObjects(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (Transform child in g.transform.children)
                CollectObjects(child.gameObject, list);
        }

        private static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (!mb.live || mb.started || mb.destroyed)
                        continue;
                    any = true;
                    mb.started = true;
                    var routine = Messages.Send(mb, "Start") as IEnumerator;
                    if (routine != null)
                        Scheduler.Start(mb, routine, null);
                }
                if (!any)
                    break;
            }
        }

        private static void RunDestroys()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var due = new List<Object>();
                for (int i = 0; i < destroys.Count;)
                {
                    if (destroys[i].Value <= Time.timeNow + Scheduler.Epsilon)
                    {
                        due.Add(destroys[i].Key);
                        destroys.RemoveAt(i);
                    }
                    else
                        i++;
                }
                if (due.Count == 0)
                    break;
                foreach (Object o in due)
                    DestroyNow(o);
            }
        }

        /// <summary>Destroys now: OnDisable of the enabled, OnDestroy of the awoken, then the objects count as null.</summary>
        internal static void DestroyNow(Object o)
        {
            if (o == null)
                return;
            var g = o as GameObject;
            if (g != null)
            {
                var objects = new List<GameObject>();
                CollectObjects(g, objects);
                var list = new List<MonoBehaviour>();
                CollectBehaviours(g, list);
                SendDestroyMessages(list);
                foreach (GameObject d in objects)
                {
                    d.destroyed = true;
                    foreach (Component c in d.components)
                    {
                        c.destroyed = true;
                        if (c is MonoBehaviour)
                            Scheduler.Forget((MonoBehaviour)c);
                    }
                    sceneObjects.Remove(d);
                }
                g.transform.Attach(null);
                return;
            }
            var component = o as Component;
            if (component != null)
            {
                if (component is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    return;
                }
                var mb = component as MonoBehaviour;
                if (mb != null)
                {
                    SendDestroyMessages(new List<MonoBehaviour> { mb });
                    Scheduler.Forget(mb);
                }
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            o.destroyed = true;
        }

        // OnDisable of the enabled, then OnDestroy of the awoken.
        private static void SendDestroyMessages(List<MonoBehaviour> list)
        {
            foreach (MonoBehaviour mb in list)
            {
                if (mb.live)
                {
                    mb.live = false;
                    Messages.Send(mb, "OnDisable");
                }
            }
            foreach (MonoBehaviour mb in list)
            {
                if (mb.awoken)
                    Messages.Send(mb, "OnDestroy");
            }
        }
    }

    public static class Time
    {
        internal static double timeNow;
        private static float scale = 1f;

        public static float time
        {
            get { return (float)timeNow; }
        }

        /// <summary>
        /// Every frame lasts FrameTime times timeScale, so deltaTime is 1/30 s at scale 1 and 0 at
        /// scale 0. Unity's deltaTime follows the measured duration of each frame.
        /// </summary>
        public static float deltaTime { get; private set; } = Engine.FrameTime;

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void BeginFrame()
        {
            deltaTime = Engine.FrameTime * scale;
            timeNow += deltaTime;
        }

        internal static void Reset()
        {
            timeNow = 0;
            scale = 1f;
            deltaTime = Engine.FrameTime;
        }
    }

    /// <summary>Waits this many seconds of scaled time.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;     // set when started by name
        internal bool done;
        internal object wait;       // what it yielded last
        internal long frame;        // frame of that yield
        internal double resumeAt;   // for WaitForSeconds

        internal Coroutine()
        {
        }
    }

    // Invokes and coroutines of all MonoBehaviours.
    internal static class Scheduler
    {
        internal const double Epsilon = 1e-6;

        private class Call
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public long frame;
        }

        private static readonly List<Call> invokes = new List<Call>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            if (owner == null)
                return;
            invokes.Add(new Call { owner = owner, method = method, due = Time.timeNow + delay, frame = Engine.frame });
        }

        internal static void CancelInvokes(MonoBehaviour owner)
        {
            invokes.RemoveAll(c => ReferenceEquals(c.owner, owner));
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null)
                return null;
            if (owner.destroyed || !Engine.Live(owner.gameObject) || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, method = method };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (co.done)
                return;
            if (!more)
            {
                co.done = true;
                return;
            }
            object yielded = co.routine.Current;
            co.frame = Engine.frame;
            if (yielded is IEnumerator)
                yielded = Start(co.owner, (IEnumerator)yielded, null);
            co.wait = yielded;
            if (yielded is WaitForSeconds)
                co.resumeAt = Time.timeNow + ((WaitForSeconds)yielded).seconds;
        }

        private static bool Ready(Coroutine co)
        {
            if (co.done || co.frame >= Engine.frame || co.wait is WaitForEndOfFrame)
                return false;
            if (co.wait is WaitForSeconds)
                return Time.timeNow + Epsilon >= co.resumeAt;
            if (co.wait is Coroutine)
                return ((Coroutine)co.wait).done;
            return true;
        }

        // Due invokes (in due order), then coroutines waiting on null, seconds or another coroutine.
        internal static void RunDue()
        {
            var dueCalls = invokes.Where(c => c.frame < Engine.frame && c.due <= Time.timeNow + Epsilon).OrderBy(c => c.due).ToList();
            foreach (Call c in dueCalls)
                invokes.Remove(c);
            foreach (Call c in dueCalls)
            {
                if (c.owner.destroyed)
                    continue;
                MethodInfo m = Messages.Find(c.owner.GetType(), c.method, 0);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + c.owner.GetType().Name + "." + c.method + " couldn't be called.");
                else
                    Messages.Call(c.owner, m, null);
            }
            foreach (Coroutine co in coroutines.Where(Ready).ToList())
            {
                if (!co.done)
                    Advance(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        // Coroutines that yielded WaitForEndOfFrame before this point of the frame.
        internal static void RunEndOfFrame()
        {
            foreach (Coroutine co in coroutines.Where(co => !co.done && co.wait is WaitForEndOfFrame).ToList())
            {
                if (!co.done)
                    Advance(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        /// <summary>Stops the owner's coroutines: those started by method name, or all.</summary>
        internal static void Stop(MonoBehaviour owner, string method)
        {
            foreach (Coroutine co in coroutines)
            {
                if (!ReferenceEquals(co.owner, owner))
                    continue;
                if (method == null || co.method == method)
                    co.done = true;
            }
        }

        internal static void Forget(MonoBehaviour owner)
        {
            Stop(owner, null);
            CancelInvokes(owner);
        }

        internal static void Clear()
        {
            foreach (Coroutine co in coroutines)
                co.done = true;
            coroutines.Clear();
            invokes.Clear();
        }
    }

    // Calls engine messages (Awake, Update, OnTriggerEnter, ...) by reflection, public or private.
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            MethodInfo found;
            if (cache.TryGetValue(key, out found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameters)
                    {
                        found = m;
                        break;
                    }
                }
            }
            cache[key] = found;
            return found;
        }

        internal static object Send(object target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            return m == null ? null : Call(target, m, null);
        }

        internal static void SendWithArgument(object target, string name, object argument)
        {
            MethodInfo m = Find(target.GetType(), name, 1);
            if (m != null)
            {
                Type p = m.GetParameters()[0].ParameterType;
                if (argument == null ? !p.IsValueType : p.IsInstanceOfType(argument))
                {
                    Call(target, m, new[] { argument });
                    return;
                }
            }
            m = Find(target.GetType(), name, 0);
            if (m != null)
                Call(target, m, null);
        }

        // An exception in a message is logged and the frame goes on, as in the engine.
        internal static object Call(object target, MethodInfo m, object[] arguments)
        {
            try
            {
                return m.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }
}
