/// <summary>
/// Supplies localized strings for the day, hour, minute and second units.
/// </summary>
public interface ITimeLocalizer {
    string Days { get; }
    string Hours { get; }
    string Minutes { get; }
    string Seconds { get; }
}
