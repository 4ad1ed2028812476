// Stands in for the Unity engine: its main-thread SynchronizationContext; await continuations run in PlayerLoop.Step.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    internal sealed class MainThreadContext : SynchronizationContext
    {
        private readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();
        private readonly Thread thread = Thread.CurrentThread;

        internal static new MainThreadContext Current { get; private set; }

        internal static void Install()
        {
            Current = new MainThreadContext();
            SetSynchronizationContext(Current);
        }

        public override SynchronizationContext CreateCopy() => this;

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (this.queue)
            {
                this.queue.Enqueue((d, state));
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == this.thread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                this.Post(s => { try { d(s); } finally { done.Set(); } }, state);
                done.Wait();
            }
        }

        internal void Run()
        {
            int count;
            lock (this.queue)
            {
                count = this.queue.Count;
            }
            for (int i = 0; i < count; i++)
            {
                (SendOrPostCallback d, object state) item;
                lock (this.queue)
                {
                    item = this.queue.Dequeue();
                }
                try
                {
                    item.d(item.state);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
