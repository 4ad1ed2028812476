/*
 * Tracks open closeables, opening and closing them, optionally handling the back button. Closing
 * one element also closes everything on top of it by default; CloseAll and the parameterless Close
 * act without a target.
 */
using System;

public interface ICloseableUIManager
{
    event Action OnClosed;
    event Action OnEmptyClose;

    bool HandleBackButton { get; set; }
    bool AnyCloseableOpen { get; }
    int OpenCloseableCount { get; }
    ICloseable CurrentOpen { get; }

    void Close();
    void Close(ICloseable closeable, bool closeEverythingOnTop = true);
    void CloseAll();
    void Open(ICloseable closeable);
}
