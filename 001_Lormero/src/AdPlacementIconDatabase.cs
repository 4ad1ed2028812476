/*
 * Looks up the sprite for an AdSource in a serialized entry list; GetIcon takes the first match,
 * and Linq First throws when no entry has that type.
 */
using System.Linq;
using UnityEngine;

public class AdPlacementIconDatabase : ResourcesDatabase<AdPlacementIconDatabase>
{
	[SerializeField] private Entry[] entries;

	public Sprite GetIcon(AdSource type)
	{
		return entries.First(x => x.type == type).icon;
	}

	[System.Serializable]
	private class Entry
	{
		[SerializeField] public AdSource type;
		[SerializeField] public Sprite icon;
	}
}
