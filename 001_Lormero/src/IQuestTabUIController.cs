/*
 * Quest tab controller identified by QuestTabId that can be enabled, disabled and disposed.
 */
using System;

public interface IQuestTabUIController : IDisposable {
    QuestTabId Id { get; }

    void Enable();

    void Disable();
}
