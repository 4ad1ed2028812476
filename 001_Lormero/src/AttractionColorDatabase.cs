/*
 * Asset mapping each workstation id to a fullscreen colour set; GetById throws when no entry has
 * the id.
 */
using System.Linq;
using UnityEngine;

[System.Serializable]
public class AttractionColorDatabase : ScriptableObject
{
    [SerializeField]
    private AttractionColorDatabaseEntry[] entries = null;

    public AttractionColorDatabaseEntry GetById(WorkstationId id) => entries.First(x => x.Id == id);
}
