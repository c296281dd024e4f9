// Stand-in for Unity's player loop and Time (not the real engine). PlayerLoop is a stand-in-only
// class: the console player and the tests call RunFrame to run one frame, Reset to start afresh.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Scaled length of the current frame.
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; internal set; }
    }

    public static class PlayerLoop
    {
        internal class InvokeCall
        {
            public MonoBehaviour owner;
            public string methodName;
            public MethodInfo method;
            public double time;
        }

        /// <summary>
        /// Slack for waits on time built from sums of frame lengths (30 frames of 1/30 s are 1 s).
        /// </summary>
        internal const double Epsilon = 1e-5;

        internal static double scaledTime;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Every live GameObject (a copy of the list).
        /// </summary>
        public static IEnumerable<GameObject> AllObjects => objects.ToArray();

        /// <summary>
        /// One frame: Time.deltaTime = deltaTime * Time.timeScale; pending Start, Update, coroutines,
        /// Invoke timers, LateUpdate on active enabled behaviours; then the objects destroyed in the
        /// frame go; then the frame's input is cleared.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            scaledTime += Time.deltaTime;
            Input.BeginFrame();

            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in pendingStart.ToArray())
                {
                    if (!b.destroyed && b.isActiveAndEnabled && pendingStart.Remove(b))
                    {
                        b.started = true;
                        any = true;
                        if (Send(b, "Start") is System.Collections.IEnumerator routine)
                        {
                            b.StartCoroutine(routine);
                        }
                    }
                }
            }

            SendAll("Update");

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.Ready)
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);

            foreach (InvokeCall call in invokes.ToArray())
            {
                if (scaledTime + Epsilon >= call.time && invokes.Remove(call) && !call.owner.destroyed)
                {
                    Call(call.owner, call.method);
                }
            }

            SendAll("LateUpdate");

            any = true;
            while (any)
            {
                any = false;
                foreach (KeyValuePair<Object, double> d in destroyQueue.ToArray())
                {
                    if (scaledTime + Epsilon >= d.Value && destroyQueue.Remove(d))
                    {
                        DestroyNow(d.Key);
                        any = true;
                    }
                }
            }

            Input.EndFrame();
        }

        /// <summary>
        /// Destroys every live object at once (no messages), drops coroutines, Invokes and pending
        /// destroys, sets Time back (timeScale 1, time 0), clears input, makes PlayerPrefs re-read
        /// its file on next access, and sets internetReachability back to reachable.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            behaviours.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            scaledTime = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1f;
            Time.frameCount = 0;
            Input.Clear();
            PlayerPrefs.Forget();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        private static void SendAll(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    Send(b, message);
                }
            }
        }

        /// <summary>
        /// Re-checks the messages of every behaviour on go and below after an activation change.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    b.RefreshState();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        /// <summary>
        /// The method of that name without parameters, on the type or a base below MonoBehaviour,
        /// whatever its access.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = (type, name);
            if (methods.TryGetValue(key, out MethodInfo m))
            {
                return m;
            }
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            methods[key] = m;
            return m;
        }

        internal static object Send(MonoBehaviour b, string message)
        {
            MethodInfo m = FindMethod(b.GetType(), message);
            return m == null ? null : Call(b, m);
        }

        /// <summary>
        /// Like Unity, an exception in a message is logged and the loop goes on.
        /// </summary>
        private static object Call(MonoBehaviour b, MethodInfo m)
        {
            try
            {
                return m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        private static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                DestroyTree(go);
                if ((object)go.transform.parentT != null)
                {
                    go.transform.parentT.children.Remove(go.transform);
                }
            }
            else if (o is Component c)
            {
                if (c is Transform)
                {
                    return;
                }
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>
        /// A behaviour gets OnDisable (if enabled) and OnDestroy (if awoken) and leaves the loop.
        /// </summary>
        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.enabledState)
                {
                    b.enabledState = false;
                    Send(b, "OnDisable");
                }
                b.StopAllCoroutines();
                b.CancelInvoke();
                if (b.awoken)
                {
                    Send(b, "OnDestroy");
                }
                behaviours.Remove(b);
                pendingStart.Remove(b);
            }
            c.destroyed = true;
        }
    }
}
