/*
 * Builds and caches a viewless MapModel for each map id. These models have no scene view: they use
 * empty map data and entity models created per workstation from the balance. The cache lives for
 * the whole application session and is cleared when the session reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Object = System.Object;

public static class MapModelFactory
{
	private static readonly MapEntityModelFactory modelFactory;
	private static readonly Dictionary<MapId, MapModel> viewlessModels;

	static MapModelFactory()
	{
		modelFactory = new MapEntityModelFactory();
		viewlessModels = new Dictionary<MapId, MapModel>(2);

		ApplicationSession.OnReload += HandleReload;
	}

	private static void HandleReload()
	{
		viewlessModels.Clear();
	}

	/// <summary>
	/// Returns null when the session has no save data for the id.
	/// </summary>
	public static MapModel GetViewlessModel(MapId mapId)
	{
		if (!GameSession.Current.AllGameData.TryGetValue(mapId, out var data))
		{
			return null;
		}

		return GetViewlessModel(data);
	}

	public static MapModel GetViewlessModel(GameContextData data)
	{
		if (viewlessModels.TryGetValue(data.Id, out var result))
		{
			return result;
		}

		var map = GameSession.Current.Balance.GetMap(data.Id);

		// Creates one model for each workstation except the entrance, and each gets its own
		// MapModifiers built from that map's saved epic upgrades.
		var mapViewlessModels =
			map.Workstations.Where(x => x.Id != WorkstationId.Entrance).Select(x =>
				modelFactory.Create(map.Id, map.GameSettings, data, x.Id,
					new MapModifiers(
						new EpicUpgradeModifiers(GameSession.Current.AllGameData[data.Id].EpicUpgrades,
							EpicUpgradeRemoteSettings.Instance),
						GameSession.Current.TimedBoostManager))).ToArray();

		result = new MapModel(data, mapViewlessModels,
			MapDataFactory.EmptyMapData(data.Id),
			GameSession.Current.Player.WalletsManager, 
			GameSession.Current.CoroutineRunner, 
			TimeProvider.Instance, RandomProvider.Instance,
			GameSession.Current.TimedBoostManager.IncomeBoost,
			GameSession.Current.TimedBoostManager.GuestRateBoost,
			RemoteIncomeGenerationSettings.Instance);
		
		// The model is cached after it is built, so later calls for the same id return this
		// instance.
		viewlessModels.Add(data.Id, result);

		return result;
	}
}
