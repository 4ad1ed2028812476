/// <summary>
/// Holds an AI's ticket counts, both starting at the guest settings' initial ticket count.
/// </summary>
public class AIData : IReadOnlyAIData
{
    public int MaxAvailableTickets { get; set; }
    public int AvailableTickets { get; set; }

    public AIData(IGuestSettings settings)
    {
        MaxAvailableTickets = settings.InitialTicketsCount;
        AvailableTickets = settings.InitialTicketsCount;
    }
}
