/// <summary>
/// Supplies the current time and the delta time as floats.
/// </summary>
public interface ITimeProvider {
    float Time { get; }
    float DeltaTime { get; }
}
