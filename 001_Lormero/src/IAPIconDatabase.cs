/*
 * Lookup table of purchase icons, loaded as a Resources database and searched by entry id.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class IAPIconDatabase : ResourcesDatabase<IAPIconDatabase>
{
    [SerializeField]
    private IAPIconDatabaseEntry[] entries;

    /// <exception cref="T:System.InvalidOperationException">entry not found</exception>

    public IAPIconDatabaseEntry GetById(string id)
    {
        try
        {
            // First throws InvalidOperationException when no id matches, including when entries is
            // empty; the catch logs the missing id and rethrows the same exception with its stack
            // intact.
            return entries.First((IAPIconDatabaseEntry x) => x.Id == id);
        }
        catch (InvalidOperationException)
        {
            Debug.LogError(id + " not found");
            throw;
        }
    }
}
