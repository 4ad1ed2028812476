/*
 * Error popup for failed purchases: Setup fills its title and description, and its single button
 * closes it.
 */
using UnityEngine;

public class IAPPurchaseErrorPopupUIView : OverlayedCloseableUI
{
    [SerializeField]
    private TMPro.TextMeshProUGUI titleText;

    [SerializeField]
    private TMPro.TextMeshProUGUI descriptionText;

    [SerializeField]
    private ButtonBehaviourUI button;

    protected override void Awake()
    {
        base.Awake();
        // Close is inherited from the closeable base and is wired to the delayed click.
        button.OnDelayedClick.AddListener(Close);
    }

    public void Setup(string title, string description)
    {
        titleText.text = title;
        descriptionText.text = description;
    }
}
