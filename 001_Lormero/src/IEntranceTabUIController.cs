/*
 * Disposable entrance tab controller identified by tab id, enabled per workstation.
 */
using System;

public interface IEntranceTabUIController: IDisposable
{
    EntranceTabId Id { get; }
    void Enable(WorkstationId workstationId);
    void Disable();
}
