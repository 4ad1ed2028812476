/*
 * Builds the runtime model of one map from save data, the unlockable attractions and map data. It
 * creates a score model over the attractions, the guest generator, the entrance, the
 * currency-generation info and the timed generators, then registers them all in MapEntities. Guest
 * spawn positions and exits are added after construction, and MapEntities holds the same list
 * instances, so it sees those additions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public class MapModel : IMapModel
{
	public MapId MapId { get; }
	public GuestGeneratorModel GuestGenerator { get; }
	public MapGuestReactionModel GuestReactionModel { get; }
	public IMapEntranceModel Entrance => this.MapEntities.Entrance;
	public IReadOnlyList<IMapAttractionModel> Attractions => this.MapEntities.Attractions;
	/// <summary>
	/// A snapshot taken in the constructor; attractions that become available later are not added.
	/// </summary>
	public IReadOnlyList<IMapAttractionModel> AvailableAttractions { get; }
	public IReadOnlyList<TimedGeneratorModel> TimedGenerators => this.MapEntities.TimedGenerators;
	public ICurrencyGenerationInfo CurrencyGenerationInfo { get; private set; }

	public IReadOnlyList<MapExitModel> MapExits => mapExits;
	public IReadOnlyList<Vector3> GuestSpawnPositions => guestSpawnPositions;
	public IMapModifiers Modifiers { get; private set; }
	public MapEntities MapEntities { get; } = new MapEntities();
	
	private readonly MapScoreModel scoreModel;
	private readonly List<MapExitModel> mapExits = new List<MapExitModel>();
	private readonly List<Vector3> guestSpawnPositions = new List<Vector3>();
	private readonly IIncomeGenerationSettings incomeGenerationSettings;

	public MapModel(GameContextData gameData, IReadOnlyList<IMapAttractionModel> unlockableEntities, IMapData data, 
		IWalletsProvider walletsProvider, ICoroutineRunner coroutineRunner,
		ITimeProvider timeProvider, IRandomProvider randomProvider,
		ITimedBoostProvider incomeBoostManager, ITimedBoostProvider guestMovespeedBoostProvider,
		IIncomeGenerationSettings incomeGenerationSettings)
	{
		this.MapId = data.MapId;
		this.Modifiers = data.Modifiers;
		// The score sums the score managers of all unlockable entities, not only the available
		// ones.
		this.scoreModel = new MapScoreModel(data.MapGuestSettings.MaxScore,
			unlockableEntities.Select(x => x.ScoreManager));
		this.GuestGenerator =
			new GuestGeneratorModel(this.MapId, this.scoreModel, data.MapGuestSettings, GuestSpawnSettings.Instance,
				this.Modifiers, this.MapEntities,
				new GuestModelFactory(data.GroundContainer,
					new LocalTimedBoostHandler(guestMovespeedBoostProvider, this.MapId)), 
				coroutineRunner, 
				timeProvider, randomProvider);
		this.GuestReactionModel = new MapGuestReactionModel(this.GuestGenerator);
		this.AvailableAttractions = unlockableEntities.Where(x => x.IsEntityAvailable).ToArray();

		// CurrencyGenerationInfo is still unassigned at this point, so the entrance gets the real
		// instance afterwards through SetCurrencyGenerationInfo.
		var mapEntrance = MapEntityModelFactory.Instance.CreateEntrance(this.MapId,
			this.GuestGenerator, gameData, data.Modifiers, this.CurrencyGenerationInfo);

		// Every unlockable entity and the entrance are cast to IIncomeGenerator, so an entity that
		// does not implement it throws an InvalidCastException here.
		this.CurrencyGenerationInfo = new CurrencyGenerationInfo(MapId, walletsProvider,
			unlockableEntities.Select(x 
				=> ((IIncomeGenerator)x).Stats).ToArray(), ((IIncomeGenerator)mapEntrance).Stats, 
			incomeBoostManager, incomeGenerationSettings);

		mapEntrance.SetCurrencyGenerationInfo(this.CurrencyGenerationInfo);
		
		// Timed generators are created after the currency info because each one is given it.
		var timedGenerators = data.TimedGenerators.Select(x => TimedGeneratorModelFactory.Create(x, this.CurrencyGenerationInfo)).ToArray();
		// The spawn-position and exit lists are passed by reference, so the later
		// AddGuestSpawnPosition and CreateMapExit calls fill what MapEntities holds.
		this.MapEntities.SetEntities(unlockableEntities, timedGenerators, mapEntrance, guestSpawnPositions, 
			data.ExtraGuestsSpawnRange, mapExits);
		
		this.incomeGenerationSettings = incomeGenerationSettings;
	}

	public void AddGuestSpawnPosition(Vector3 position)
	{
		this.guestSpawnPositions.Add(position);
	}

	public MapExitModel CreateMapExit(Vector3 position)
	{
		var mapExit = new MapExitModel(position);
		mapExits.Add(mapExit);
		return mapExit;
	}

	/// <summary>
	/// Each available attraction is cast to MapAttractionModel before disposal, so any other
	/// implementation in that list throws here.
	/// </summary>
	public void Dispose()
	{
		this.scoreModel.Dispose();
		this.GuestGenerator.Dispose();
		this.Entrance.Dispose();
		foreach (var timedGenerator in TimedGenerators)
		{
			timedGenerator.Dispose();
		}
		foreach (var attractionModel in AvailableAttractions)
		{
			((MapAttractionModel)attractionModel).Dispose();
		}
	}
}
