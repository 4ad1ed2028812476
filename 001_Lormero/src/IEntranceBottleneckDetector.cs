/*
 * Entrance bottleneck start and end handling with matching events and disposal.
 */
using System;

public interface IEntranceBottleneckDetector
{
    event Action OnBottleneckStarted;
    event Action OnBottleneckEnded;

    void Dispose();
    void HandleBottleneckEnd();
    void HandleBottleneckStart();
}
