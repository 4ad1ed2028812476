using System.Threading;

public static class SynchronizationContextExtensions
{
    /// <summary>
    /// Makes a SynchronizationContext awaitable, so `await context` compiles; the awaiter decides
    /// where code resumes.
    /// </summary>
    public static SynchronizationContextAwaiter GetAwaiter(this SynchronizationContext context) => new SynchronizationContextAwaiter(context);
}
