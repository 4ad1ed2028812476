/*
 * Builds the tracker for a quest requirement from its data. Both known requirement kinds get the
 * map manager's management center and the requirement value cast to int.
 */
using IdleSports.Quests.Requirements;
using System;

public class RequirementTrackerFactory : IRequirementTrackerFactory
{
    #region Singleton

    private static RequirementTrackerFactory _instance;

    public static RequirementTrackerFactory Instance => _instance ?? (_instance = new RequirementTrackerFactory());

    #endregion

    public IRequirementTracker Create(RequirementData data)
    {
        switch (data.Id)
        {
            case RequirementId.CityBuiltRequirement:
                return new CityBuiltRequirement((int) data.Value, GameContext.Current.MapManager.ManagementCenter);
            case RequirementId.StadiumBuiltRequirement:
                return new StadiumBuiltRequirement((int)data.Value, GameContext.Current.MapManager.ManagementCenter);
            default:
                // Any other id is an error here, whereas the quest tracker factory returns null
                // for categories it does not know.
                throw new InvalidOperationException($"Invalid Requirement Id. Id: {data.Id}");
        }
    }
}
