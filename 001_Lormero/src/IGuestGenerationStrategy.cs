/// <summary>
/// Guest generation strategy with a per-minute rate that starts and stops.
/// </summary>
public interface IGuestGenerationStrategy
{
    float GuestRatePerMinute { get; }

    void Start();
    void Stop();
}
