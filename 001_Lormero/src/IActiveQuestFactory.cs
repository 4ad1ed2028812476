/// <summary>
/// Builds an active quest model from one quest's data.
/// </summary>
public interface IActiveQuestFactory
{
    IActiveQuestModel Create(QuestData data);
}
