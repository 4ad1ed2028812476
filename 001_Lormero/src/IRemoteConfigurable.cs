/// <summary>
/// Marks a settings class whose value comes from remote config; it compares by value
/// (IEquatable) so that only a changed fetch updates its listeners.
/// </summary>
public interface IRemoteConfigurable<T>
{
}
