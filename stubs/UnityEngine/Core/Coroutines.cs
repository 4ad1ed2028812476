// Stands in for the Unity engine: runs coroutines each frame and honours what they yield.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Coroutines
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();
        private static readonly object nextFrame = new object();
        private static readonly object endOfFrame = new object();
        private static bool inEndOfFrame;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!owner || !owner.gameObject.activeInHierarchy || !owner.gameObject.InScene)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner?.name}' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, Coroutine co)
        {
            if (co != null && co.owner == owner)
            {
                Finish(co);
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine) => running.FindAll(c => c.owner == owner && c.root == routine).ForEach(Finish);
        internal static void StopAll(MonoBehaviour owner) => running.FindAll(c => c.owner == owner).ForEach(Finish);

        private static void Finish(Coroutine co)
        {
            co.done = true;
            co.stack.Clear();
            running.Remove(co);
        }

        private static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co.owner);
                    Finish(co);
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                co.yieldFrame = Time.frameCount;
                co.waitingFor = nextFrame;
                switch (current)
                {
                    case WaitForSeconds w:
                        co.waitUntil = Time.time + w.seconds;
                        co.waitingFor = w;
                        return;
                    case WaitForEndOfFrame _:
                        co.waitingFor = endOfFrame;
                        co.atEndOfFrame = inEndOfFrame;
                        return;
                    case Coroutine other when !other.done:
                        co.waitingFor = other;
                        return;
                    case Coroutine _:
                        continue;
                    case AsyncOperation op when !op.isDone:
                        co.waitingFor = op;
                        return;
                    case AsyncOperation _:
                        continue;
                    case IEnumerator nested:
                        co.stack.Push(nested);
                        continue;
                    default:
                        // Any other yielded value resumes on a later frame's update tick, whereas
                        // Unity resumes a WaitForFixedUpdate after the physics step.
                        return;
                }
            }
        }

        private static bool Ready(Coroutine co, bool endPhase)
        {
            switch (co.waitingFor)
            {
                case WaitForSeconds _:
                    return !endPhase && Time.time >= co.waitUntil && Time.frameCount > co.yieldFrame;
                case Coroutine other:
                    return !endPhase && other.done;
                case AsyncOperation op:
                    return !endPhase && op.isDone;
                default:
                    return co.waitingFor == endOfFrame
                        ? endPhase && (Time.frameCount > co.yieldFrame || !co.atEndOfFrame)
                        : !endPhase && Time.frameCount > co.yieldFrame;
            }
        }

        internal static void Tick(bool endPhase)
        {
            inEndOfFrame = endPhase;
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (!co.owner || !co.owner.gameObject.activeInHierarchy)
                {
                    Finish(co);
                }
                else if (Ready(co, endPhase))
                {
                    Advance(co);
                }
            }
            inEndOfFrame = false;
        }

        internal static void Clear() => running.Clear();
    }
}
