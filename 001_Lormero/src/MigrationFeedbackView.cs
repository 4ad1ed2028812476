/*
 * Closeable view showing settable text, whose confirm button raises OnConfirmButtonClick.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MigrationFeedbackView : CloseableUI
{
    public event Action OnConfirmButtonClick;

    [SerializeField] private Button confirmButton;
    [SerializeField] private TextMeshProUGUI text;

    protected override void Awake()
    {
        base.Awake();
        confirmButton.onClick.AddListener(() => OnConfirmButtonClick());
    }

    public void SetText(string text) => this.text.text = text;
}
