/*
 * Offer popup that exposes its serialized offline time upgrade elements as a read-only list.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IncreasedOfflineTimePopupUIView : BaseOfferPopupUIView
{
    [SerializeField] private IncreasedOfflineTimeUpgradeUIElement[] offers;
    public IReadOnlyList<IncreasedOfflineTimeUpgradeUIElement> Offers => offers;
}
