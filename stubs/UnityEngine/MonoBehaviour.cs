// Engine stand-in (UnityEngine): MonoBehaviour with Invoke, InvokeRepeating, CancelInvoke, IsInvoking (by method
// name, in scaled time) and coroutines (yield null, WaitForSeconds, WWW, nested routines).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(i => i.target == this);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        }

        public bool IsInvoking()
        {
            return Engine.invokes.Exists(i => i.target == this);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.invokes.Exists(i => i.target == this && i.method == methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Starts the routine and runs its first step even when the game object is inactive;
            // Unity refuses to start a coroutine on an inactive object and logs an error instead.
            Coroutine c = new Coroutine(this, routine);
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal float waitUntil = -1f;
        internal int resumeFrame;
        internal Coroutine waitFor;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get { return Engine.frame >= resumeFrame && Engine.time >= waitUntil && (waitFor == null || waitFor.done); }
        }

        internal void Step()
        {
            waitFor = null;
            waitUntil = -1f;
            resumeFrame = Engine.frame + 1;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!Engine.Guard(owner, () => top.MoveNext(), false))
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator) { stack.Push((IEnumerator)current); continue; }
                if (current is WaitForSeconds) waitUntil = Engine.time + ((WaitForSeconds)current).seconds;
                else if (current is Coroutine) waitFor = (Coroutine)current;
                return;
            }
            done = true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
