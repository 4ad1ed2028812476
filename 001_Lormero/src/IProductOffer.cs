/*
 * Purchasable offer with purchase start and completion events carrying a string id, and show and
 * hide events for badges and popups. It exposes priority and per-id activity, and calls to accept,
 * dismiss, interact or re-evaluate the badge.
 */
using System;

public interface IProductOffer {
    event Action<string> OnPurchased;
    event Action<string> OnPurchaseStarted;
    event Action OnBadgeShow;
    event Action OnBadgeHide;
    event Action OnPopupShow;
    event Action OnPopupHide;

    OfferBadgeId Id { get; }
    int Priority { get; }
    bool AllActive { get; }

    bool IsActive(string id);
    void AcceptOffer(string id);
    void EvaluateBadgeState();
    void Interact();
    void DismissOffer();
}
