/// <summary>
/// Read-only lazy value holder, covariant in T, that reports whether Value has been created yet.
/// </summary>
public interface ILazy<out T> {
    bool IsValueCreated { get; }
    T Value { get; }
}
