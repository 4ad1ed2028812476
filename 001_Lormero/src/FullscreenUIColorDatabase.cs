/*
 * Resource-loaded table of fullscreen UI colour themes; GetById returns the first match by id and
 * throws when none exists.
 */
using System.Linq;
using UnityEngine;

[System.Serializable]
public class FullscreenUIColorDatabase : ResourcesDatabase<FullscreenUIColorDatabase>
{
    [SerializeField]
    private FullscreenUIColorDatabaseEntry[] entries = null;

    public FullscreenUIColorDatabaseEntry GetById(FullscreenUIColors id) => entries.First(x => x.Id == id);
}
