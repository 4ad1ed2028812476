using System;

/// <summary>
/// ILazy over a factory; the value is built on first read.
/// </summary>
public class LazyWrapper<T> : ILazy<T>
{
    private readonly Lazy<T> lazy;

    public LazyWrapper(Func<T> factory)
    {
        lazy = new Lazy<T>(factory);
    }

    public bool IsValueCreated => lazy.IsValueCreated;
    public T Value => lazy.Value;
}
