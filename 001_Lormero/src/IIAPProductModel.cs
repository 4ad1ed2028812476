/*
 * IAP product display data: texts, localized price, icon and visibility.
 */
using UnityEngine;

public interface IIAPProductModel
{
    string Id { get; }
    string RewardText { get; }
    string PriceText { get; }
    decimal LocalizedPrice { get; }
    Sprite Icon { get; }
    bool Visible { get; }
}
