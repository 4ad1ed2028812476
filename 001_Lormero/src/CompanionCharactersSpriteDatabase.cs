/*
 * Resource-loaded companion portraits; each angry sprite is matched to the normal sprite at the
 * same index.
 */
using UnityEngine;

public class CompanionCharactersSpriteDatabase : ResourcesDatabase<CompanionCharactersSpriteDatabase>
{
    [SerializeField]
    private Sprite[] companionSprites = null;

    [SerializeField]
    private Sprite[] companionAngrySprites = null;

    public Sprite GetRandom() => companionSprites.Random();

    public (Sprite normalSprite, Sprite angrySprite) GetRandomAngry()
    {
        // One index picks both sprites so they show the same character. The int Range excludes its
        // upper bound, so four sprites give indexes 0 to 3. The angry array needs at least as many
        // entries.
        int randomIndex = UnityEngine.Random.Range(0, companionSprites.Length);
        return (companionSprites[randomIndex], companionAngrySprites[randomIndex]);
    }
}
