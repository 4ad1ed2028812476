/*
 * Serialized lookup from map id to icon sprite. GetById uses LINQ First, so it returns the
 * earliest entry with a matching id and throws if there is none.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class MapIconDatabase : ResourcesDatabase<MapIconDatabase>
{
	[SerializeField] private MapIconDatabaseEntry[] entries;

	public MapIconDatabaseEntry GetById(MapId id) => entries.First(x => x.Id == id);
}

[Serializable]
public class MapIconDatabaseEntry
{
	[SerializeField] private MapId id;
	[SerializeField] private Sprite icon;

	public MapId  Id   => id;
	public Sprite Icon => icon;
}
