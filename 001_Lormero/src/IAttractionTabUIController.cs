/*
 * Disposable attraction tab controller identified by tab id, enabled per workstation.
 */
using System;

public interface IAttractionTabUIController: IDisposable
{
    AttractionTabId Id { get; }
    void Enable(WorkstationId workstationId);
    void Disable();
}
