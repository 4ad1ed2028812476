/*
 * Popup that offers a trade from one currency to another and reports the player's choice through
 * two events. Setup fills the three localized texts from the two currencies and resets the
 * accepted flag. The accept button raises OnOfferAccept. Closing without having accepted raises
 * OnOfferDismiss instead.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CurrencyExchangePopupUIView : OverlayedCloseableUI, IBaseCyclicOfferPopupUIView
{
    public event Action OnOfferAccept;
    public event Action OnOfferDismiss;

    [SerializeField] private TextMeshProUGUI description;
    [SerializeField] private TextMeshProUGUI reward;
    [SerializeField] private TextMeshProUGUI button;
    [SerializeField] private Button acceptOfferButton;
    [SerializeField] private DefaultPopupOfferView offerView;
    public DefaultPopupOfferView OfferView => offerView;

    [SerializeField] private BundleIAPUIView bundleOfferView;
    public BundleIAPUIView BundleOfferView => bundleOfferView;

    private readonly LocalizedText descriptionText = new LocalizedText("Main/currency_exchange_description_alternative");
    private readonly LocalizedText rewardText = new LocalizedText("Main/currency_exchange_trade_description_alternative");
    private readonly LocalizedText buttonText = new LocalizedText("Main/currency_exchange_trade_button_alternative");

    /// <summary>
    /// Set by the accept button and cleared by Setup, so a popup reused for a new offer starts
    /// unaccepted.
    /// </summary>
    private bool accepted;

    protected override bool EnableOverlayClose => false;

    protected override void Awake()
    {
        base.Awake();
        CloseEverythingOnTop = false;
        acceptOfferButton.onClick.AddListener(AcceptOffer);
    }

    public void Setup(CurrencyInfo from, CurrencyInfo to)
    {
        description.text = descriptionText.Format(from.Emoji, to.Emoji);
        reward.text = rewardText.Format(from.ToEmojiString(), to.ToEmojiString());
        button.text = buttonText.Format(from.ToEmojiString());
        accepted = false;
    }

    private void AcceptOffer()
    {
        accepted = true;
        OnOfferAccept?.Invoke();
    }

    protected override void OnClosed()
    {
        // Dismiss fires only if the accept button was not pressed since the last Setup.
        if(!accepted)
            OnOfferDismiss?.Invoke();
        base.OnClosed();
    }

    public void Dispose() {}
}
