/*
 * Chooses the view prefab for a special-offer bundle by looking for a keyword in its id, falling
 * back to a default prefab.
 */
using System.Linq;
using UnityEngine;

public class SpecialOfferBundleIAPUIFactory : MonoBehaviour
{
    [System.Serializable]
    private class BundleIAPUIEntry
    {
        public string keyword;

        public BundleIAPUIView prefab;
    }

    [SerializeField]
    private BundleIAPUIEntry[] entries;

    [SerializeField]
    private BundleIAPUIView fallbackPrefab;

    public BundleIAPUIView GetViewPrefab(string bundleId)
    {
        // Entries are tried in array order and the first keyword found anywhere in the id wins, so
        // "summer_sale_pack" matches a "sale" entry; an empty keyword matches every id.
        BundleIAPUIEntry bundleIAPUIEntry = entries.FirstOrDefault((BundleIAPUIEntry x) => bundleId.Contains(x.keyword));
        if (bundleIAPUIEntry == null)
        {
            return fallbackPrefab;
        }
        return bundleIAPUIEntry.prefab;
    }
}
