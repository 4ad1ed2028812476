/// <summary>
/// Read-only view of the available and maximum available ticket counts.
/// </summary>
public interface IReadOnlyAIData {
    int MaxAvailableTickets { get; }
    int AvailableTickets { get; }
}
