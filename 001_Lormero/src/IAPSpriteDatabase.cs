/*
 * Finds the sprite for a store product id. It returns null when the array is unset, and First
 * throws InvalidOperationException when no entry has the id.
 */
using System.Linq;

using UnityEngine;

public class IAPSpriteDatabase : ResourcesDatabase<IAPSpriteDatabase>
{
    [SerializeField]
    private IAPEntry[] database;

    public Sprite GetProductSprite(string productId)
    {
        if (database == null) return null;

        return database.First(x => x.productId == productId).sprite;
    }

    [System.Serializable]
    private struct IAPEntry
    {
        public string productId;

        public Sprite sprite;
    }
}
