/*
 * Looks up the sprite for a calendar event type from serialized entries; Get takes the first match
 * and throws when none matches.
 */
using System;
using System.Linq;
using UnityEngine;

public class CalendarBoostIconDatabase : ResourcesDatabase<CalendarBoostIconDatabase>
{
	[SerializeField] private IconEntry[] entries;

	public Sprite Get(CalendarEventType type)
	{
		return entries.First(x => x.type == type).sprite;
	}
}

[Serializable]
class IconEntry
{
	[SerializeField] public CalendarEventType type;
	[SerializeField] public Sprite sprite;
}
