/*
 * Disposable object exposing an OnDisposed event.
 */
using System;

public interface IDisposableEvent : IDisposable
{
    event Action OnDisposed;
}
