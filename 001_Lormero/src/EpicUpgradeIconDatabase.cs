/*
 * Maps epic upgrade ids to icons through serialized entries; GetById returns the first entry with
 * a matching id and throws if none matches.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class EpicUpgradeIconDatabase : ResourcesDatabase<EpicUpgradeIconDatabase>
{
	[SerializeField] private EpicUpgradeIconDatabaseEntry[] entries;

	public EpicUpgradeIconDatabaseEntry GetById(EpicUpgradeId id)
	{
		return entries.First(x => x.Id == id);
	}
}

[Serializable]
public class EpicUpgradeIconDatabaseEntry
{
	[SerializeField] private EpicUpgradeId id;
	[SerializeField] private Sprite icon;

	public EpicUpgradeId Id => id;
	public Sprite Icon => icon;
}
