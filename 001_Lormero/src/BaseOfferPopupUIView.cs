/*
 * Popup base that shows a description on a colored fullscreen background; subclasses call Setup to
 * fill the text and color.
 */
using TMPro;
using UnityEngine;

public class BaseOfferPopupUIView : ColoredFullscreenUI
{
    [SerializeField] private TextMeshProUGUI descriptionText;

    protected override void Awake()
    {
        base.Awake();
        CloseEverythingOnTop = false;
    }

    public virtual void Setup(string description, FullscreenUIColors backgroundColor)
    {
        descriptionText.text = description;
        SetColor(backgroundColor);
    }
}
