// Stand-in for Unity's MonoBehaviour, coroutines and Invoke (not the real engine). Messages
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) are found by name through
// reflection, private ones too, as Unity does; PlayerLoop runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal bool enabledState;

        /// <summary>
        /// Runs the routine at once up to its first yield; it goes on in later frames. Not on an
        /// inactive object (logged, returns null).
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return InactiveError() ? null : StartRoutine(routine, null);
        }

        /// <summary>
        /// Starts the IEnumerator method of that name (private too); StopCoroutine(name) stops it.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = PlayerLoop.FindMethod(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return InactiveError() ? null : StartRoutine((IEnumerator)m.Invoke(this, null), methodName);
        }

        private bool InactiveError()
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return true;
            }
            return false;
        }

        private Coroutine StartRoutine(IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = this, methodName = methodName };
            c.stack.Push(routine);
            PlayerLoop.coroutines.Add(c);
            c.Step();
            return c;
        }

        /// <summary>
        /// Stops the coroutines of this behaviour that were started with this method name.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            Stop(c => c.methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Stop(c => true);
        }

        private void Stop(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in PlayerLoop.coroutines)
            {
                if ((object)c.owner == this && match(c))
                {
                    c.done = true;
                }
            }
        }

        /// <summary>
        /// Calls the method of that name (private too, no parameters) after time seconds of scaled
        /// time. It still comes on an inactive or disabled object; Destroy or CancelInvoke drop it.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            MethodInfo m = PlayerLoop.FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            PlayerLoop.invokes.Add(new PlayerLoop.InvokeCall { owner = this, methodName = methodName, method = m, time = PlayerLoop.scaledTime + time });
        }

        public void CancelInvoke()
        {
            PlayerLoop.invokes.RemoveAll(i => (object)i.owner == this);
        }

        /// <summary>
        /// Brings the messages in step with the object's state: Awake at the first time the object
        /// is active in the hierarchy, then OnEnable / OnDisable; deactivation stops the coroutines.
        /// </summary>
        internal void RefreshState()
        {
            if (destroyed)
            {
                return;
            }
            if (!awoken && gameObject.activeInHierarchy)
            {
                awoken = true;
                PlayerLoop.pendingStart.Add(this);
                PlayerLoop.Send(this, "Awake");
            }
            bool on = enabled && gameObject.activeInHierarchy;
            if (on && !enabledState)
            {
                enabledState = true;
                PlayerLoop.Send(this, "OnEnable");
            }
            else if (!on && enabledState)
            {
                enabledState = false;
                PlayerLoop.Send(this, "OnDisable");
            }
            if (!gameObject.activeInHierarchy)
            {
                StopAllCoroutines();
            }
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>
    /// Waits on scaled time (Time.timeScale 0 holds it).
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A running coroutine. Yield values: null (next frame), WaitForSeconds, a nested IEnumerator
    /// (runs inside this one), a Coroutine (waits for its end); anything else waits one frame.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        private int frame;
        private double resumeAt;
        private Coroutine waitFor;

        internal bool Ready => frame < Time.frameCount && PlayerLoop.scaledTime + PlayerLoop.Epsilon >= resumeAt && (waitFor == null || waitFor.done);

        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    done = true;
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        done = true;
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                frame = Time.frameCount;
                resumeAt = current is WaitForSeconds w ? PlayerLoop.scaledTime + w.seconds : 0;
                waitFor = current as Coroutine;
                return;
            }
        }
    }
}
