/*
 * Quest settings holding a read-only list of quest data and an update event.
 */
using System;
using System.Collections.Generic;

public interface IQuestSettings {
    event Action OnUpdate;

    IReadOnlyList<QuestData> Quests { get; }
}
