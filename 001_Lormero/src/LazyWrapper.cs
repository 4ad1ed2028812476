using System;

/// <summary>
/// ILazy over a factory; the value is built on first read, and built again once an engine object it
/// built has been destroyed (for example with the scene it was made in).
/// </summary>
public class LazyWrapper<T> : ILazy<T>
{
    private readonly Func<T> factory;
    private T value;
    private bool created;

    public LazyWrapper(Func<T> factory)
    {
        this.factory = factory;
    }

    public bool IsValueCreated => created && !(value is UnityEngine.Object engineObject && engineObject == null);

    public T Value
    {
        get
        {
            if (!IsValueCreated)
            {
                value = factory();
                created = true;
            }
            return value;
        }
    }
}
