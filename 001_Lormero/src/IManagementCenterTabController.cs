/*
 * Tab controller identified by ManagementCenterTabId that can be enabled, disabled and disposed.
 */
using System;

public interface IManagementCenterTabController : IDisposable {
    ManagementCenterTabId Id { get; }
    void Enable();
    void Disable();
}
