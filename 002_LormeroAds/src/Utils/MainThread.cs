using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
namespace Lormero.Ads.Utils
{
    /// <summary>
    /// Runs in edit mode too, so Update drains the queue outside play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class MainThread : MonoBehaviour
    {
        /// <summary>
        /// Shared by all threads; every access goes through _lock.
        /// </summary>
        static readonly Queue<Action> queue = new Queue<Action>(5);
        static MainThread instance;
        static Thread unityThread;
        static readonly object _lock = new object();
        /// <summary>
        /// Null until Awake has run on the main thread.
        /// </summary>
        public static SynchronizationContext Context = null;

        /// <summary>
        /// False until Awake has recorded the Unity thread.
        /// </summary>
        public static bool IsOnMainThread { get { return Thread.CurrentThread == unityThread; } }

        private void Awake()
        {
            // We are on the main Unity thread
            unityThread = Thread.CurrentThread;
            Context = SynchronizationContext.Current;
        }

        /// <summary>
        /// Initialize a main thread scheduler.
        /// </summary>
        public static void Initialize(bool keepAlive = false)
        {
            Init();
        }


        private static void Init()
        {
            instance = new GameObject("MainThread").AddComponent<MainThread>();
            // Hidden and not saved, so the helper object never ends up in a scene file.
            instance.gameObject.hideFlags = HideFlags.HideAndDontSave;

            // DontDestroyOnLoad is only valid in play mode.
            if (Application.isPlaying)
                DontDestroyOnLoad(instance.gameObject);
        }

        /// <summary>
        /// Destroys the main thread scheduler. This is unsafe to call unless you are sure nothing depends on the main thread anymore.
        /// </summary>
        public static void Destroy()
        {
            // Throws if Initialize was never called, since instance is then null.
            DestroyImmediate(instance.gameObject);
            instance = null;
        }

        /// <summary>
        /// Schedules an action on the main thread.
        /// </summary>
        /// <param name="action">The action to schedule.</param>
        public static void Schedule(Action action)
        {
            // Only logs when uninitialized; the action is still queued and runs once an instance
            // exists.
            EvaluateState();

            // If the scheduler is called from the unity thread, we can just run our action immediately.
            if (IsOnMainThread)
            {
                // A null action on the main thread is skipped; a queued null is skipped when
                // dequeued.
                if (action != null)
                    action.Invoke();
            }
            else
            {
                lock (_lock)
                    queue.Enqueue(action);
            }
        }


        /// <summary>
        /// Schedules a task on the main thread.
        /// </summary>
        /// <param name="action">The task to schedule.</param>
        public static Task ScheduleTask(Action action)
        {
            var task = new Task(action);
            ScheduleTask(task);
            return task;
        }


        /// <summary>
        /// Schedules a task that returns a value on the main thread
        /// </summary>
        /// <typeparam name="T">The return type of the task</typeparam>
        /// <param name="func">The task to schedule.</param>
        public static Task<T> ScheduleTask<T>(Func<T> func)
        {
            var task = new Task<T>(func);
            ScheduleTask(task);
            return task;
        }



        static void ScheduleTask(Task task)
        {
            EvaluateState();

            // If the scheduler is called from the unity thread, we can just run our task immediately.
            if (IsOnMainThread)
            {
                // On the main thread the task completes before it is returned.
                task.RunSynchronously();
            }
            else
            {
                lock (_lock)
                    queue.Enqueue(task.RunSynchronously);
            }
        }


        static void EvaluateState()
        {
            if (instance == null)
            {
                Debug.LogError("Main thread not initialized");
                return;
            }
        }



        void Update()
        {
            OnUpdate();
        }

        void OnUpdate()
        {
            // Drains everything queued, including actions enqueued while draining, within one
            // frame.
            while (true)
            {
                Action action;
                lock (_lock)
                {
                    if (queue.Count == 0)
                        return;
                    action = queue.Dequeue();
                }
                if (action != null)
                    action();
            }
        }
    }
}
