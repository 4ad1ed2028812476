/*
 * Exposes the category's offer elements, assigned in the inspector, for a controller to fill, and
 * switches between a loading container and the offers container.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shop category of the permanent upgrades: no-ads, production multipliers and offline time.
/// </summary>
public class PermanentUpgradesCategoryView : MonoBehaviour
{
    [SerializeField] private NoAdsShopUIElement noAdsOffer;
    [SerializeField] private PermanentMultiplierShopUIElement[] permanentMultiplierOffers;
    [SerializeField] private IncreasedOfflineTimeShopUIElement[] increasedOfflineTimeOffers;
    [SerializeField] private GameObject loadingContainer;
    [SerializeField] private Transform offersContainer;

    public NoAdsShopUIElement NoAdsOffer => noAdsOffer;
    public IReadOnlyList<PermanentMultiplierShopUIElement> PermanentMultiplierOffers => permanentMultiplierOffers;
    public IReadOnlyList<IncreasedOfflineTimeShopUIElement> IncreasedOfflineTimeOffers => increasedOfflineTimeOffers;

    public void SetLoadingActive(bool active)
    {
        // The two containers are toggled opposite each other, so exactly one of them is active
        // after each call.
        loadingContainer.SetActive(active);
        offersContainer.SetActive(!active);
    }
}
