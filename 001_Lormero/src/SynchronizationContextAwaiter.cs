using System;
using System.Runtime.CompilerServices;
using System.Threading;

/// <summary>
/// Awaiting a context resumes on it: at once when already there, otherwise through Post.
/// </summary>
public readonly struct SynchronizationContextAwaiter : INotifyCompletion
{
    private readonly SynchronizationContext context;

    public SynchronizationContextAwaiter(SynchronizationContext context)
    {
        this.context = context;
    }

    public bool IsCompleted => SynchronizationContext.Current == context;

    public void OnCompleted(Action continuation) => context.Post(_ => continuation(), null);

    public void GetResult()
    {
    }
}
