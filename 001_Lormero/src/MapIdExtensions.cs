/*
 * Turns a MapId into its localized title or description. One StaticLocalizedText is built per id
 * on first use and then cached in public static dictionaries.
 */
using System.Collections.Generic;
public static class MapIdExtensions
{
	public static Dictionary<MapId, StaticLocalizedText> Titles = new Dictionary<MapId, StaticLocalizedText>(7);
	public static Dictionary<MapId, StaticLocalizedText> Descriptions = new Dictionary<MapId, StaticLocalizedText>(7);
	
	public static string ToDescriptionString(this MapId id)
	{
		if (!Descriptions.TryGetValue(id, out var text))
		{
			// The key uses the numeric value of the enum, not its name. Value is read again on
			// every call.
			text = new StaticLocalizedText($"Main/map_{(int)id}_description");
			Descriptions.Add(id, text);	
		}
		return text.Value;
	}

	public static string ToLocalizedString(this MapId id)
	{
		if (!Titles.TryGetValue(id, out var text))
		{
			text = new StaticLocalizedText($"Main/map_{(int)id}_title");
			Titles.Add(id, text);	
		}
		return text.Value;
	}
}
