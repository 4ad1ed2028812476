/*
 * Disposable controller that shows an earnable item and signals completion.
 */
using System;

public interface IEarnedItemController: IDisposable
{
    bool IsAnimating { get; }
    event Action ShowComplete;
    void Show(IEarnableItem item);
}
