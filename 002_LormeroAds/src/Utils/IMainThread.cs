/*
 * Declares a main-thread dispatcher that exposes its context, tells whether the caller is on that
 * thread, and schedules actions or functions there, optionally as tasks.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Lormero.Ads.Utils
{
    public interface IMainThread
    {
        SynchronizationContext Context { get; }
        bool IsOnMainThread { get; }

        void Destroy();
        void Schedule(Action action);
        Task ScheduleTask(Action action);
        Task<T> ScheduleTask<T>(Func<T> func);
    }
}
