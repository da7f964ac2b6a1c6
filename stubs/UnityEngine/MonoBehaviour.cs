// Stand-in for Unity's MonoBehaviour: coroutines and Invoke, run on the stand-in's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Invocation> invocations = new List<Invocation>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }
        /// <summary>
        /// Only the IEnumerator form exists in this stub; Unity can also stop a coroutine by its
        /// Coroutine handle or by method name.
        /// </summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in coroutines.ToArray()) if (c.Runs(routine)) c.Stop();
        }
        public void StopAllCoroutines()
        {
            foreach (var c in coroutines.ToArray()) c.Stop();
        }

        public void Invoke(string methodName, float time) => invocations.Add(new Invocation(methodName, Time.time + time, -1));
        /// <summary>
        /// A repeat rate of zero or less is accepted here, and RunInvocations then advances it by
        /// at least one frame's deltaTime; Unity throws for a repeat rate that is not above a tiny
        /// positive minimum.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) => invocations.Add(new Invocation(methodName, Time.time + time, repeatRate));
        public void CancelInvoke() => invocations.Clear();
        public void CancelInvoke(string methodName) => invocations.RemoveAll(i => i.Method == methodName);

        public static void print(object message) => Debug.Log(message);

        internal void RunInvocations()
        {
            foreach (var i in invocations.ToArray())
            {
                if (!invocations.Contains(i) || Time.time < i.Due) continue;
                if (i.Repeat >= 0) i.Due += Math.Max(i.Repeat, Time.deltaTime); else invocations.Remove(i);
                Messages.Call(this, i.Method);
                if (destroyed) return;
            }
        }
    }

    internal class Invocation
    {
        public readonly string Method;
        public float Due;
        public readonly float Repeat;
        public Invocation(string method, float due, float repeat) { Method = method; Due = due; Repeat = repeat; }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly IEnumerator first;
        object waitingOn;
        float waitUntil;
        public bool Done { get; private set; }
        internal string MethodName => first.GetType().Name.Split('>')[0].TrimStart('<');

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            first = routine;
            stack.Push(routine);
        }
        internal bool Runs(IEnumerator routine) => stack.Contains(routine);

        internal void Stop()
        {
            Done = true;
            owner.coroutines.Remove(this);
        }

        bool Ready(bool endOfFrame)
        {
            switch (waitingOn)
            {
                case null: return !endOfFrame;
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= waitUntil;
                case Coroutine c: return c.Done;
                case AsyncOperation op: return op.isDone;
                default: return !endOfFrame;
            }
        }

        internal void Resume(bool endOfFrame)
        {
            if (!Done && Ready(endOfFrame)) Step();
        }

        internal void Step()
        {
            waitingOn = null;
            while (!Done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Stop(); Debug.LogException(e); return; }
                if (Done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                waitingOn = current;
                if (current is WaitForSeconds w) waitUntil = Time.time + w.seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Handlers added after Complete are never called here; Unity calls a handler added to an
        /// already finished operation at once.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; completed?.Invoke(this); }
    }
}
