/*
 * Permanent multiplier offer popup exposing its serialized upgrade elements as a read-only list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PermanentMultiplierPopupUIView : BaseOfferPopupUIView
{
    [SerializeField] private PermanentMultiplierUpgradeUIElement[] offers;

    public IReadOnlyList<PermanentMultiplierUpgradeUIElement> Offers => offers;
}
