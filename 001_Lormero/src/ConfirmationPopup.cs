/*
 * Generic two-choice popup. Setup fills the title, the body, the button labels and the two
 * callbacks. Either button runs its callback and then Close. OnClosed then destroys the GameObject
 * unless DestroyOnClose was set to false.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Two-button popup; each button runs its callback and closes the popup, which is destroyed on
/// close by default.
/// </summary>
public class ConfirmationPopup : OverlayedCloseableUI
{
    [SerializeField] protected TextMeshProUGUI title;
    [SerializeField] protected TextMeshProUGUI body;
    [SerializeField] protected Button cancelButton;
    [SerializeField] protected Button confirmButton;

    private Action onCancel;
    private Action onConfirm;

    public bool DestroyOnClose { get; set; } = true;

    protected override void Awake()
    {
        base.Awake();
        cancelButton.onClick.AddListener(Cancel);
        confirmButton.onClick.AddListener(Confirm);
    }

    public void Setup(string title, string body, Action onCancel, Action onConfirm, string cancelText, string confirmText)
    {
        this.title.text = title;
        this.body.text = body;
        this.onCancel = onCancel;
        this.onConfirm = onConfirm;
        // Each label is the first TextMeshProUGUI found under the button.
        cancelButton.GetComponentInChildren<TextMeshProUGUI>().text = cancelText;
        confirmButton.GetComponentInChildren<TextMeshProUGUI>().text = confirmText;
    }

    private void Cancel()
    {
        // The callback runs before Close, while the popup is still open. A callback given as null
        // is skipped.
        onCancel?.Invoke();
        Close();
    }

    private void Confirm()
    {
        onConfirm?.Invoke();
        Close();
    }

    protected override void OnClosed()
    {
        base.OnClosed();
        // When false, the popup stays alive for reuse, and the next Setup replaces the old
        // callbacks.
        if (DestroyOnClose)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
