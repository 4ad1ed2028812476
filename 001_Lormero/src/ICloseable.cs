/*
 * Closeable element with open and can-close flags whose close event passes itself.
 */
using System;
using UnityEngine;

public interface ICloseable
{
    event Action<ICloseable> OnClose;

    bool CanClose { get; }
    bool IsOpen { get; }
    void Close();
    void OnClosed();
}
