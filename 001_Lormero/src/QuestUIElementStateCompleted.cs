/// <summary>
/// Completed-quest state; it adds nothing to the base state.
/// </summary>
public class QuestUIElementStateCompleted : QuestUIElementState
{
}
