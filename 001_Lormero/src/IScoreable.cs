/// <summary>
/// Score source with current and maximum values and separate change events for income, queue and
/// capacity scores, alongside the parameterless income score handler it declares.
/// </summary>
public delegate void IncomeScoreChangedHandler();

public interface IScoreable {
    event IncomeScoreChangedHandler OnIncomeScoreChanged;
    event QueueScoreChangedHandler OnQueueScoreChanged;
    event CapacityScoreChangedHandler OnCapacityScoreChanged;

    int MaxScore { get; }
    int CurrentScore { get; }
}
