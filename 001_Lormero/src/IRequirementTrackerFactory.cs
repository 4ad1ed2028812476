/// <summary>
/// Creates a requirement tracker from requirement data.
/// </summary>
public interface IRequirementTrackerFactory {
    IRequirementTracker Create(RequirementData data);
}
