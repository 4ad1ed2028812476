public class TimeProvider : ITimeProvider
{
    public static ITimeProvider Instance { get; } = new TimeProvider();

    /// <summary>
    /// Time is seconds since start, DeltaTime the length of the last frame, both read live.
    /// </summary>
    public float Time => UnityEngine.Time.time;
    public float DeltaTime => UnityEngine.Time.deltaTime;
}
