// Stands in for the Unity engine: the frame driver the host and the tests use.
// Step(seconds) runs one frame: Time, pending scene loads and resource requests, Start, Update, coroutines,
// LateUpdate, end-of-frame coroutines, then the destroys due. Reset() tears down every object and all engine state.
// Reset() also installs the engine's main-thread SynchronizationContext on the calling thread: call it once on the
// host's main thread before the game starts.
// SendApplicationPause/Quit deliver those messages.
using System.Collections;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static void Step(float seconds)
        {
            if (MainThreadContext.Current == null)
            {
                MainThreadContext.Install();
            }
            Time.Advance(seconds);
            SceneManager.RunPending();
            Resources.RunPending();
            foreach (MonoBehaviour mb in Lifecycle.Behaviours.ToArray())
            {
                if (!mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    if (Messages.Send(mb, "Start") is IEnumerator routine && mb.isActiveAndEnabled)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
            Send("Update");
            Coroutines.Tick(false);
            MainThreadContext.Current.Run();
            Send("LateUpdate");
            Coroutines.Tick(true);
            Lifecycle.RunPendingDestroys(false);
            PaceWithWorkers();
        }

        // A frame takes real time in the engine: while thread-pool work is under way (a load the game runs with
        // Task.Run, a file write), a frame lasts a millisecond, so that work moves on between frames as it would.
        private static void PaceWithWorkers()
        {
            ThreadPool.GetAvailableThreads(out int available, out int io);
            ThreadPool.GetMaxThreads(out int max, out io);
            int busy = max - available - (Thread.CurrentThread.IsThreadPoolThread ? 1 : 0);
            if (busy > 0 || ThreadPool.PendingWorkItemCount > 0)
            {
                Thread.Sleep(1);
            }
        }

        private static void Send(string message)
        {
            foreach (MonoBehaviour mb in Lifecycle.Behaviours.ToArray())
            {
                if (mb.started && mb.isActiveAndEnabled)
                {
                    Messages.Send(mb, message);
                }
            }
        }

        public static void SendApplicationPause(bool paused)
        {
            SendToActive("OnApplicationPause", paused);
            if (paused)
            {
                PlayerPrefs.Save();
            }
        }

        public static void SendApplicationQuit()
        {
            SendToActive("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        private static void SendToActive(string message, object arg)
        {
            foreach (MonoBehaviour mb in Lifecycle.Behaviours.ToArray())
            {
                if (mb && mb.gameObject.InScene && mb.gameObject.activeInHierarchy)
                {
                    Messages.Send(mb, message, arg);
                }
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in Lifecycle.AllGameObjects.ToArray())
            {
                if (go && go.transform.parent == null)
                {
                    Lifecycle.DestroyNow(go);
                }
            }
            foreach (ScriptableObject so in Lifecycle.ScriptableObjects.ToArray())
            {
                Lifecycle.DestroyNow(so);
            }
            Lifecycle.Clear();
            Coroutines.Clear();
            SceneManager.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Time.Reset();
            Input.Reset();
            MainThreadContext.Install();
        }
    }
}
