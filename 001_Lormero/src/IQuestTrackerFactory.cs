/// <summary>
/// Creates a quest tracker from quest data.
/// </summary>
public interface IQuestTrackerFactory {
    IQuestTracker Create(QuestData data);
}
