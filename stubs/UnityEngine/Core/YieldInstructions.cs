// Stands in for the Unity engine: coroutine handles and the things a coroutine can wait for.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal object waitingFor;
        internal float waitUntil;
        internal int yieldFrame;
        internal bool done;
        internal bool atEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            this.owner = owner;
            this.root = root;
            this.stack.Push(root);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => this.keepWaiting;
        public virtual void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;

        public override bool keepWaiting => !this.predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> completedHandlers;
        internal bool finished;
        internal Action activate;

        public bool isDone => this.finished;
        /// <summary>
        /// Progress is fixed at 0.9 until Finish runs, unlike Unity, which reports loading progress
        /// as it rises from 0 to 1.
        /// </summary>
        public float progress => this.finished ? 1f : 0.9f;

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (this.finished)
                {
                    value(this);
                }
                else
                {
                    this.completedHandlers += value;
                }
            }
            remove => this.completedHandlers -= value;
        }

        internal void Finish()
        {
            if (this.finished)
            {
                return;
            }
            this.activate?.Invoke();
            this.finished = true;
            foreach (Action<AsyncOperation> handler in this.completedHandlers?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    handler(this);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;

        public Object asset => this.loaded;
    }
}
