/*
 * Holds what a loaded map needs: its id, timed-generator ids, ground container, modifiers, guest
 * settings and the range where extra guests spawn. MapDataFactory takes the guest settings from
 * the current session's balance. EmptyMapData gives no timed generators, no ground container and a
 * zero spawn range, but still builds modifiers from the session's saved data.
 */
using System;
using UnityEngine;

public class MapData : IMapData
{
	public MapId MapId { get; }
	public Transform GroundContainer { get; }
	public Guid[] TimedGenerators { get; }
	public MapModifiers Modifiers { get; }
	public MapGuestSettingsData MapGuestSettings { get; }

	public Range<Vector3> ExtraGuestsSpawnRange { get; }

	public MapData(MapId mapId, Guid[] timedGenerators, Transform groundContainer, MapModifiers modifiers, MapGuestSettingsData guestSettings, Range<Vector3> extraGuestsSpawnRange)
	{
		MapId = mapId;
		TimedGenerators = timedGenerators;
		GroundContainer = groundContainer;
		Modifiers = modifiers;
		MapGuestSettings = guestSettings;
		ExtraGuestsSpawnRange = extraGuestsSpawnRange;
	}
}

public static class MapDataFactory
{
	public static MapData Create(MapId mapId, Guid[] timedGenerators, Transform groundContainer, MapModifiers modifiers, Range<Vector3> extraGuestsSpawnRange)
	{
		return new MapData(mapId, timedGenerators, groundContainer, modifiers, GameSession.Current.Balance.GetMap(mapId).GameSettings.GuestSettings, extraGuestsSpawnRange);
	}

	/// <summary>
	/// These are shared by every instance that EmptyMapData returns.
	/// </summary>
	private static readonly Guid[] EmptyGuid = Array.Empty<Guid>();
	private static readonly Range<Vector3> EmptyRange = new Range<Vector3>(Vector3.zero, Vector3.zero);

	/// <summary>
	/// Requires GameSession.Current.AllGameData to hold an entry for id, because the modifiers are
	/// built from that map's EpicUpgrades.
	/// </summary>
	public static MapData EmptyMapData(MapId id) => new MapData(
		id,
		EmptyGuid,
		null,
		new MapModifiers(new EpicUpgradeModifiers( GameSession.Current.AllGameData[id].EpicUpgrades, EpicUpgradeRemoteSettings.Instance), GameSession.Current.TimedBoostManager),
		GameSession.Current.Balance.GetMap(id).GameSettings.GuestSettings,
		EmptyRange
	);
}
