/*
 * Scriptable asset that lists, for each workstation, an icon, a locked icon and a background
 * color. GetById returns the first entry with the id and throws InvalidOperationException when
 * none matches, so duplicate ids resolve to the earliest entry.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class WorkstationIconDatabase : ScriptableObject
{
	[SerializeField] private WorkstationIconDatabaseEntry[] workstations;

	public WorkstationIconDatabaseEntry[] Workstations => workstations;

	public WorkstationIconDatabaseEntry GetById(WorkstationId id) => workstations.First(x => x.Id == id);
}

[Serializable]
public class WorkstationIconDatabaseEntry
{
	[SerializeField] private WorkstationId      id;
	[SerializeField] private Sprite             icon;
	[SerializeField] private Sprite             disabledIcon;
	[SerializeField] private Color              backgroundColor;

	public WorkstationId Id              => id;
	public Sprite        Icon            => icon;
	/// <summary>
	/// LockedIcon exposes the field serialized as disabledIcon, so the name in the asset differs
	/// from the property name.
	/// </summary>
	public Sprite        LockedIcon      => disabledIcon;
	public Color         BackgroundColor => backgroundColor;
}
