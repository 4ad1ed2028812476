/*
 * Tracks the player's progress across maps for the management center. It works out which maps can
 * be entered, unlocked or are still locked, and which workstation on the current map is the
 * cheapest one left to build. It also spends currency on builds and map unlocks. Map state comes
 * from the balance data and the saved data of every map, and affordability comes from the current
 * map's soft-currency wallet. Each wallet change re-checks two flags and raises an event only when
 * a flag flips.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class ManagementCenterModel : IManagementCenterModel, IMapEntity, IDisposable
{
	public readonly IReadOnlyDictionary<MapId, GameContextData> AllGameData;
	private readonly  GameContextData gameData;
	private readonly ISoftCurrencyWalletModel localWallet;
	private readonly IWalletsProvider walletProvider;
	private readonly IGameBalance balance;
	private readonly IAnalyticsManager analytics;
	public IReadOnlyList<IMapAttractionModel> UnlockableEntities { get; }

	public IReadOnlyDictionary<MapId, IMapBalance> Maps => balance.Maps;

	public MapId NextMap => balance.GetNextMap(gameData.Id);
	public MapId CurrentMap => gameData.Id;
	public MapId HighestAvailableMap { get; private set; }
	public bool NewMapAvailable => CanUnlockNewMap(balance.GetNextMap(HighestAvailableMap));

	public bool IsNextEntityAvailable => NextEntityToUnlock?.BuildCost <= localWallet.Current;

	/// <summary>
	/// Counts built attractions over the saved data of every map. The Entrance is left out, and an
	/// attraction counts as built once its IncomeLevel is above zero.
	/// </summary>
	public int TotalAttractionsBuilt => AllGameData.Values.SelectMany(x => x.Attractions).Where(x => x.Id != WorkstationId.Entrance).Count(x => x.IncomeLevel > 0);

	public IMapAttractionModel NextEntityToUnlock { get; private set; }

	/// <summary>
	/// These hold the last values sent through the two availability events. Both start false, so
	/// the first check raises an event only for a state that is true.
	/// </summary>
	private bool previousUnlockState = false;
	private bool previousPrestigeState = false;

	public event Action OnManagementCenterInteraction;
	public event Action OnCityManagementInteraction;
	public event Action<bool> OnNewMapAvailable;
	public event Action<bool> OnUnlockableEntityAvailable;

	public event PrestigeAppliedHandler OnNewMapUnlockPrompt;
	public event PrestigeAppliedHandler OnNewMapUnlock;
	public event EntityBuiltHandler OnEntityBuilt;
	public event MapChangeRequestHandler OnMapChangeRequest;

	public ManagementCenterModel(
		IReadOnlyDictionary<MapId, GameContextData> allGameData,
		GameContextData gameData,
		IGameBalance balance,
		IWalletsProvider walletProvider,
		MapModifiers modifiers,
		IMapEntityModelFactory entityModelFactory,
		IAnalyticsManager analytics
	)
	{
		this.AllGameData = allGameData;
		this.gameData = gameData;
		this.walletProvider = walletProvider;
		this.balance = balance;
		this.analytics = analytics;
		localWallet = walletProvider.GetSoftCurrencyWallet(gameData.Id);
		var map = balance.GetMap(this.gameData.Id);
		// The Entrance is excluded here, so calling BuildEntity with WorkstationId.Entrance finds
		// nothing and throws.
		UnlockableEntities = map.Workstations.Where(x => x.Id != WorkstationId.Entrance).Select(x => entityModelFactory.Create(map.Id, map.GameSettings, gameData, x.Id, modifiers)).ToArray();
		localWallet.OnChange += OnMoneyChange;
		// Order matters here. OnMoneyChange runs at the end of EvaluateNextEntityToUnlock and
		// reads NewMapAvailable, which needs HighestAvailableMap to be set first.
		EvaluateHighestAvailableMap();
		EvaluateNextEntityToUnlock();
	}

	public void BuildEntity(WorkstationId id)
	{
		IBuildableEntity target = UnlockableEntities.FirstOrDefault(x => x.Id == id);
		if (target == null)
		{
			throw new InvalidOperationException($"This entity is not available on this map. Entity: {id}");
		}
		target.Build();
		analytics.StadiumBuilt(id, CurrentMap, walletProvider.HardCurrencyWallet.Current);
		OnEntityBuilt?.Invoke(id);
		EvaluateNextEntityToUnlock();
	}

	public void Interact()
	{
		OnManagementCenterInteraction?.Invoke();
	}

	public void OpenCityManagement()
	{
		OnCityManagementInteraction?.Invoke();
	}

	public void PromptUnlockNewMap(MapId mapId)
	{
		if (!CanUnlockNewMap(mapId)) { return; }

		OnNewMapUnlockPrompt?.Invoke(mapId);
	}

	public void EarnInitialCurrency()
	{
		localWallet.Earn(new Lormero.Number(Settings.WalletSettings.INITIAL_SOFT_CURRENCY_AMOUNT, 0), CurrencyEarnSource.Prestige);
	}

	public void ChangeMap(MapId id)
	{
		// Maps compare by their MapId order, so any map up to the highest one with saved data can
		// be entered.
		if (id > HighestAvailableMap)
		{
			throw new InvalidOperationException($"Map {id} not unlocked yet.");
		}
		OnMapChangeRequest?.Invoke(id);
	}

	
	public void ConfirmUnlockNewMap(MapId mapId)
	{
		// HighestAvailableMap is refreshed from the saved data first, so the check uses the
		// current set of maps.
		EvaluateHighestAvailableMap();
		if (!CanUnlockNewMap(mapId))
		{
			throw new InvalidOperationException($"Map not available for unlocking. MapId: {mapId}");
		}
		var cost = balance.GetMap(mapId).MapCost;
		// The cost is spent from the wallet named by MapCost, which need not be this map's wallet.
		walletProvider.GetSoftCurrencyWallet(cost.SourceWalletId).Spend(cost.Value);
		analytics.PrestigeBuilt(mapId, walletProvider.HardCurrencyWallet.Current);
		OnNewMapUnlock?.Invoke(mapId);
	}
	
	public bool IsCurrent(MapId map) => map == CurrentMap;

	/// <summary>
	/// <para>
	///  A map is considered available when it's behind maps that have been reset.
	/// </para>
	/// </summary>
	public bool IsAvailable(MapId map)
	{
		// Example: if the highest map with saved data is 2 and the balance lists 3 as next, every
		// map below 3 is available. If there is no next map (Invalid), every map is available.
		var nextMap = balance.GetNextMap(HighestAvailableMap);
		if (nextMap == MapId.Invalid)
		{
			return true;
		}
		return map < nextMap;
	}

	public bool IsUnlocked(MapId map)
	{
		// Returning early for available maps also keeps Maps from being indexed with
		// MapId.Invalid.
		if (IsAvailable(map)) { return true; }
		var nextMapToReset = balance.GetNextMap(HighestAvailableMap);
		var mapToReset = Maps[nextMapToReset];
		// Otherwise a map qualifies only if it is at or below the next map and enough attractions
		// are built across all maps. For example, with 12 built and an AttractionsToUnlock of 10
		// for map 3, map 3 is unlocked.
		return map <= nextMapToReset && TotalAttractionsBuilt >= mapToReset.AttractionsToUnlock;
	}

	public bool IsLocked(MapId map) => map >= balance.GetNextMap(HighestAvailableMap);

	public bool CanUnlockNewMap(MapId mapId)
	{
		if (!balance.TryGetMap(mapId, out var mapData))
		{
			return false;
		}

		var isUnlocked = IsUnlocked(mapId);
		var walletForMap = walletProvider.GetSoftCurrencyWallet(mapData.MapCost.SourceWalletId);
		var hasEnoughCurrency = walletForMap.CanSpend(mapData.MapCost.Value);

		return isUnlocked && hasEnoughCurrency;
	}

	public int GetAttractionsBuilt(MapId id)
	{
		if (!AllGameData.TryGetValue(id, out var data))
		{
			return 0;
		}

		// Unlike TotalAttractionsBuilt, this count includes the Entrance. A map with no saved data
		// counts 0.
		return data.Attractions.Count(x => x.IncomeLevel > 0);
	}

	private void EvaluateHighestAvailableMap()
	{
		// Takes the largest Id in the saved data; Max throws if AllGameData is empty.
		HighestAvailableMap = AllGameData.Max(x => x.Value.Id);
	}

	private void OnMoneyChange(Lormero.Number finalValue)
	{
		{
			var newState = NewMapAvailable;
			if (newState != previousPrestigeState)
			{
				OnNewMapAvailable?.Invoke(newState);
				previousPrestigeState = newState;
			}
		}
		{
			var newState = IsNextEntityAvailable;
			if (newState != previousUnlockState)
			{
				OnUnlockableEntityAvailable?.Invoke(newState);
				previousUnlockState = newState;
			}
		}
	}

	private void EvaluateNextEntityToUnlock()
	{
		// Candidates are entities not yet built and currently available, and the one with the
		// lowest BuildCost is chosen.
		NextEntityToUnlock = EnumerableExtensions.MinByOrDefault(UnlockableEntities.Where(x => !x.IsEntityBuilt && x.IsEntityAvailable), x => x.BuildCost);
		// Re-runs the availability checks against the current balance so the events match the
		// newly picked entity.
		OnMoneyChange(localWallet.Current);
	}

	public void Dispose()
	{
		localWallet.OnChange -= OnMoneyChange;
	}
}

public static class ManagementCenterModelFactory
{
    public static ManagementCenterModel CreateManagementCenterModel(IReadOnlyDictionary<MapId, GameContextData> allGameData, GameContextData gameData, IGameBalance balance, IWalletsProvider walletProvider, MapModifiers modifiers)
    {
		return new ManagementCenterModel(allGameData, gameData, balance, walletProvider, modifiers, MapEntityModelFactory.Instance, AnalyticsManager.Instance);
    }
}
