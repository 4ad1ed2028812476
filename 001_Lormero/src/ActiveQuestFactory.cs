/*
 * Assembles a live quest from its data. It takes the category tracker from one factory and a
 * requirement tracker per unlock requirement from another. The progress record and currency info
 * given to the constructor are passed to every quest this factory creates, so all of them share
 * that state.
 */
using System.Linq;

public class ActiveQuestFactory : IActiveQuestFactory
{
    private readonly IQuestTrackerFactory trackerFactory;
    private readonly IRequirementTrackerFactory requirementFactory;
    private readonly QuestProgressData progress;
    private readonly ICurrencyGenerationInfo currencyGenerationInfo;

    public ActiveQuestFactory(IQuestTrackerFactory trackerFactory, IRequirementTrackerFactory requirementFactory, QuestProgressData progress, ICurrencyGenerationInfo currencyGenerationInfo)
    {
        this.trackerFactory = trackerFactory;
        this.requirementFactory = requirementFactory;
        this.progress = progress;
        this.currencyGenerationInfo = currencyGenerationInfo;
    }

    /// <summary>
    /// Null when the tracker factory has no tracker for the quest's category.
    /// </summary>
    public IActiveQuestModel Create(QuestData data)
    {
        IQuestTracker tracker = trackerFactory.Create(data);
        // The check runs before any requirement tracker is built, so no requirement trackers are
        // created for a quest that is skipped.
        if (tracker == null) return null;

        // Requirements are mapped in order into an array. An empty requirement list gives an empty
        // array.
        IRequirementTracker[] requirements = data.Requirements.Select(requirementFactory.Create).ToArray();
        return new ActiveQuestModel(data, tracker, requirements, progress, currencyGenerationInfo);
    }
}
