using System.Collections.Generic;
using Lormero.RemoteConfig;

public class RemoteQuestSettings : RemoteConfigSettings<QuestData[]>, IQuestSettings
{
    public static RemoteQuestSettings Instance { get; } = new RemoteQuestSettings();

    /// <summary>
    /// The quest array is read under the "QuestSettings" key; QuestManagerModel groups Quests by
    /// category.
    /// </summary>
    private RemoteQuestSettings() : base(new RemoteValue<QuestData[]>("QuestSettings"))
    {
    }

    public IReadOnlyList<QuestData> Quests => Value;
}
