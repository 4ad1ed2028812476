/*
 * A UI panel that registers itself with the session's closeable manager when it is enabled and
 * lets that manager decide when it closes. Here Close and SilentClose only ask the manager. The
 * manager then calls ICloseable.OnClosed, which deactivates the object and raises both close
 * events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CloseableUI : BaseTaggedUI, ICloseable
{
    public event Action OnOpen;
    public event Action OnClose;
    /// <summary>
    /// The interface event has its own delegate, which receives this instance, separate from the
    /// parameterless OnClose.
    /// </summary>
    event Action<ICloseable> ICloseable.OnClose
    {
        add { this.onClose += value; }
        remove { this.onClose -= value; }
    }

    private Action<ICloseable> onClose;
    public bool CloseEverythingOnTop { get; set; } = true;
    public virtual bool CanClose { get; set; } = true;
    /// <summary>
    /// The manager re-lists a closeable that is still active after OnClosed, so an override that
    /// keeps the object active keeps it open.
    /// </summary>
    public virtual bool IsOpen => gameObject.activeSelf;
    public override HashSet<string> UITags { get; }

    protected virtual void OnEnable()
    {
        GameSession.Current?.UIManager.Closeables.Open(this);
        OnOpen?.Invoke();
    }

    public virtual void SilentClose()
    {
        if (GameSession.Current != null)
        {
            GameSession.Current.UIManager.Closeables.Close(this, CloseEverythingOnTop);
        }
        Debug.Log("zed---SilentClose----");
    }

    public virtual void Close()
    {
        SilentClose();
    }

    void ICloseable.OnClosed()
    {
        OnClosed();
    }

    protected virtual void OnClosed()
    {
        gameObject.SetActive(false);

        RaiseOnClose();
        Debug.Log("zed---OnClosed----");
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (ApplicationSession.IsQuitting)
            return;

        if (GameSession.Current != null)
            GameSession.Current.UIManager.Closeables.Close(this, CloseEverythingOnTop);
    }

    protected void RaiseOnClose()
    {
        OnClose?.Invoke();
        onClose?.Invoke(this);
    }
}
