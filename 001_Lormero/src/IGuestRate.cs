/// <summary>
/// Per-minute guest rate, plus a calculator that evaluates it.
/// </summary>
public interface IGuestRate
{
    float GuestRatePerMinute { get; }
}
public interface IGuestRateCalculator : IGuestRate
{
    float EvaluateGuestRatePerMinute();
}
