/// <summary>
/// A pair of bounds, such as the corners of a spawn area.
/// </summary>
public class Range<T>
{
    public T Min { get; }
    public T Max { get; }

    public Range(T min, T max)
    {
        Min = min;
        Max = max;
    }
}
