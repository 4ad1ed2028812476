/*
 * Tracks open closeables in a list whose last entry is the current one, and closes them from the
 * top down, triggered by the Escape key, by Close() or by a targeted Close. While DoClose runs,
 * newly opened closeables wait in a queue and are appended only after the close loop ends, so the
 * loop never sees entries added by the UIs it closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CloseableUIManager : MonoBehaviour, ICloseableUIManager
{
    private readonly Queue<ICloseable> closeablesSupport = new Queue<ICloseable>();
    private readonly List<ICloseable> closeables = new List<ICloseable>();
    
    private ICloseable closingUI;
    /// <summary>
    /// True only inside DoClose; Open checks it to send new entries to the queue.
    /// </summary>
    private bool isClosingUI;

    public event Action OnClosed;
    public event Action OnEmptyClose;

    public bool HandleBackButton { get; set; } = true;
    public bool AnyCloseableOpen => closeables.Count > 0;
    public int OpenCloseableCount => closeables.Count;
    public ICloseable CurrentOpen => closeables.Count > 0 ? closeables[closeables.Count - 1] : null;

    void Update()
    {
        if (HandleBackButton && Input.GetKeyDown(KeyCode.Escape))
            Close();
    }

    public void Open(ICloseable closeable)
    {
        if (closeables.Contains(closeable))
            return;

        // A null entry is logged but still listed; DoClose handles a null top entry without
        // calling it.
        if (closeable == null)
            Debug.LogException(new ArgumentException("Opening null closeable"));

        if (isClosingUI)
            closeablesSupport.Enqueue(closeable);
        else
            closeables.Add(closeable);
    }

    public void Close()
    {
        if (closeables.Count > 0)
            DoClose(closeables[closeables.Count - 1], true);
        else
            OnEmptyClose?.Invoke();
    }

    public void Close(ICloseable closeable, bool closeEverythingOnTop = true)
    {
        // Ignores unknown closeables and the one already being closed, which stops a nested
        // DoClose when that UI's OnClosed leads back here.
        if (!closeables.Contains(closeable) || closingUI == closeable)
            return;

        DoClose(closeable, closeEverythingOnTop);
    }

    private void DoClose(ICloseable closeable, bool closeEverythingOnTop)
    {
        isClosingUI = true;
        do
        {
            try
            {
                // Closing everything on top takes the last entry on each pass. For example, with
                // [A, B, C] and target A it closes C, then B, then A. Otherwise only the target is
                // removed, in a single pass.
                if (closeEverythingOnTop)
                    closingUI = closeables[closeables.Count - 1];
                else
                {
                    closeables.Remove(closeable);
                    closingUI = closeable;
                }

                if (closingUI == null)
                {
                    closeables.Pop();
                }
                else if (closingUI.CanClose)
                {
                    if (closeEverythingOnTop) closeables.Pop();
                    closingUI.OnClosed();
                    
                    if(closingUI.IsOpen)
                        closeables.Add(closingUI);
                }
                else
                {
                    // A closeable that refuses to close stops the loop, leaving it and everything
                    // below it open.
                    break;
                }
            }
            catch (Exception e)
            {
                Debug.LogError($"Failed to close {closingUI}");
                Debug.LogException(e);
                break;
            }
            
        } while (closingUI != closeable && closeables.Count > 0 && closeablesSupport.Count == 0);

        while (closeablesSupport.Count > 0)
            closeables.Add(closeablesSupport.Dequeue());
            
        isClosingUI = false;
        closingUI = null;
        OnClosed?.Invoke();
    }

    public void CloseAll()
    {
        if (closeables.Count > 0)
            DoClose(closeables.First(), true);
    }
}
