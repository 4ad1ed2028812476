/*
 * Wires a Button's click to a single close action: by default the Close of the nearest CloseableUI
 * parent, or a replacement passed to OverrideClose. Each override removes the previous listener
 * first, so only one close handler stays attached.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CloseButton : MonoBehaviour, IInteractable
{
    private UnityAction closeFunction;

    private Button _button;
    public Button Button
    {
        get
        {
            if (_button == null)
                _button = GetComponent<Button>();
            return _button;
        }
    }

    public bool Interactable
    {
        get => Button.interactable;
        set => Button.interactable = value;
    }

    private void Awake()
    {
        var closeable = GetComponentInParent<CloseableUI>();
        
        // An override set before Awake is registered again here; removing and then re-adding it
        // leaves one listener.
        if (closeFunction != null)
            OverrideClose(closeFunction);
        else if (closeable != null)
            OverrideClose(closeable.Close);
    }

    public void OverrideClose(UnityAction overrideFunction)
    {
        if (closeFunction != null)
            Button.onClick.RemoveListener(closeFunction);

        closeFunction = overrideFunction;
        Button.onClick.AddListener(closeFunction);
    }

    public void ResetOverrides()
    {
        if (closeFunction != null)
            Button.onClick.RemoveListener(closeFunction);

        // Falls back to the parent CloseableUI; if there is none, the previous closeFunction is
        // added again.
        var closeable = GetComponentInParent<CloseableUI>();
        if (closeable != null)
            closeFunction = closeable.Close;
        
        Button.onClick.AddListener(closeFunction);
    }
}
