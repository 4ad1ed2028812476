/*
 * Drives the city selection screen, a lazily created view that lists every map with its state,
 * build progress and idle reward. Enable builds the view on first use and listens to the local
 * wallet. It then rebuilds the map data, opens the view, hides the Guests layer and starts a
 * coroutine that refreshes idle rewards every minute. The view's OnClose event leads to OnClosed,
 * which reverses those steps. Clicking a map switches to it, unlocks it, or opens its preview. The
 * subscriptions made in the constructor are removed only by Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lormero;
using UnityEngine;

public class CityManagementUIController : INonStackableUI
{
	public event System.Action<INonStackableUI> OnOpen;

	private readonly System.Lazy<CityManagementUIView> view;

	private readonly ManagementCenterView managementCenterView;

	private readonly ISoundEffectsModel audioModel;

	private readonly CameraDrag camera;

	private readonly WalletsManager walletsManager;

	private readonly ISoftCurrencyWalletModel localWallet;

	private readonly ManagementCenterModel model;

	private readonly UICameraMovement cameraMovement;

	/// <summary>
	/// Filled on the first run of the idle reward coroutine with one manager per entry in
	/// model.AllGameData, then reused each time the screen opens.
	/// </summary>
	private readonly Dictionary<MapId, MapIdleRewardManager> idleRewardManagers = new Dictionary<MapId, MapIdleRewardManager>(4);

	/// <summary>
	/// SetupView hands this runner the view before Enable starts the idle reward routine; OnClosed
	/// stops it.
	/// </summary>
	private readonly UniqueCoroutine coroutineRunner = new UniqueCoroutine();

	/// <summary>
	/// Kept in a field so the idle reward loop reuses one wait object instead of creating one each
	/// minute.
	/// </summary>
	private readonly WaitForSeconds waitOneMinute = new WaitForSeconds(60f);

	private MapVisualData[] maps;

	/// <summary>
	/// Set in HandleUnlockedMapClick and read in HandleInterstitialCallback, which may run later as
	/// an ad callback, so the id has to outlive the click handler.
	/// </summary>
	private MapId currentMapId = MapId.Invalid;

	public CityManagementUIController(ManagementCenterModel model, WalletsManager walletsManager, System.Lazy<CityManagementUIView> view, ManagementCenterView managementCenterView, ISoundEffectsModel audioModel, CameraDrag camera)
	{
		this.model = model;
		this.walletsManager = walletsManager;
		this.view = view;
		this.managementCenterView = managementCenterView;
		this.audioModel = audioModel;
		this.camera = camera;
		cameraMovement = new UICameraMovement(camera);
		// This is the wallet of the map that was current when the controller was constructed, and
		// only its changes trigger EvaluateInteractability.
		localWallet = walletsManager.GetSoftCurrencyWallet(model.CurrentMap);
		// If something else already created the lazy view, listeners are bound now; otherwise
		// InitializeView binds them on the first Enable.
		if (view.IsValueCreated)
		{
			SetupView();
		}
		model.OnCityManagementInteraction += HandleInteraction;
		managementCenterView.CityAvailableNotification.OnClick += new System.Action(HandleCityAvailableNotificationClick);
	}

	public void Enable()
	{
		InitializeView();
		AddModelListeners();
		SyncView();
		view.Value.Open();
		audioModel.PlayEntityUI();
		DisableGuests();
		coroutineRunner.Start(IdleRewardUpdateRoutine());
		OnOpen?.Invoke(this);
	}

	public void Disable()
	{
		// Closes only an existing, open view; cleanup is done in OnClosed, which is wired to the
		// view's OnClose.
		if (view.IsValueCreated && view.Value.IsOpen)
		{
			view.Value.Close();
		}
		UnityEngine.Debug.Log("dbg-----城市UI关闭-----Disable()------");
	}

	void OnClosed()
	{
		RemoveModelListeners();
		coroutineRunner.Stop();
		EnableGuests();
		// The camera restore and sound run only if the view exists.
		if (view.IsValueCreated)
		{
			cameraMovement.RestoreLastPosition();
			audioModel.PlayEntityUI();
			UnityEngine.Debug.Log("dbg----------OnClosed()----1--");
		}
		UnityEngine.Debug.Log("dbg----------OnClosed()---2---");
	}

	private void SyncView()
	{
		// Rebuilt on every Enable from model.Maps, so the list matches the current balance data.
		maps = model.Maps.Values.Select((IMapBalance x) => new MapVisualData(x)).ToArray();
		view.Value.Setup(maps);
		view.Value.ResetScroll();
		EvaluateAttractionsBuilt();
		EvaluateCityStates();
	}

	private void EvaluateAttractionsBuilt()
	{
		// Sums the attractions of every map, for example five maps of 5 give 25, and shows
		// model.TotalAttractionsBuilt against that total.
		int totalAttractions = maps.Sum((MapVisualData x) => x.TotalAttractions);
		int builtAttractions = model.TotalAttractionsBuilt;
		view.Value.SetTotalProgression(builtAttractions, totalAttractions);
	}

	private void EvaluateCityStates()
	{
		foreach (CitySelectionElementUI cityUI in view.Value.CityUIs)
		{
			MapVisualData mapData = cityUI.MapData;
			MapId id = mapData.Id;
			int attractionsBuilt = model.GetAttractionsBuilt(id);
			// States are checked in priority order, so a current map never shows as available; a
			// city that matches none of the four keeps its previous look.
			if (model.IsCurrent(id))
			{
				cityUI.SetCurrentState(attractionsBuilt, mapData.TotalAttractions);
			}
			else if (model.IsAvailable(id))
			{
				cityUI.SetAvailableState(attractionsBuilt, mapData.TotalAttractions);
			}
			else if (model.IsUnlocked(id))
			{
				// An unlock cost names its own source wallet, so affordability is checked against
				// that wallet rather than localWallet.
				cityUI.SetUnlockedState(mapData.UnlockCost, walletsManager.GetSoftCurrencyWallet(mapData.UnlockCost.SourceWalletId).CanSpend(mapData.UnlockCost.Value));
			}
			else if (model.IsLocked(id))
			{
				cityUI.SetLockedState(mapData.UnlockCost, mapData.AttractionsToUnlock);
			}
		}
	}

	/// <summary>
	/// Wallet change handler; it ignores the new balance and recomputes every button from
	/// model.CanUnlockNewMap.
	/// </summary>
	private void EvaluateInteractability(Number current)
	{
		if (view.IsValueCreated)
		{
			foreach (CitySelectionElementUI cityUI in view.Value.CityUIs)
			{
				cityUI.SetCurrencyInteractable(model.CanUnlockNewMap(cityUI.MapData.Id));
			}
			// The preview panel, when open, gets the same check for the map it shows.
			if (view.Value.CityPreviewUI.IsOpen)
			{
				view.Value.CityPreviewUI.SetCurrencyInteractable(model.CanUnlockNewMap(view.Value.CityPreviewUI.ActiveMapId));
			}
		}
	}

	private void CreateIdleRewardManagers()
	{
		foreach (GameContextData value in model.AllGameData.Values)
		{
			MapId id = value.Id;
			MapModel viewlessModel = MapModelFactory.GetViewlessModel(value);
			idleRewardManagers.Add(id, new MapIdleRewardManager(id, value.IdleReward, GameSession.Current.IAPManager.OfferManager.IncreasedOfflineTime, RemoteIdleRewardSettings.Instance, DateTimeProvider.Instance, walletsManager.GetSoftCurrencyWallet(id), GameSession.Current.TimedBoostManager.IncomeBoost, viewlessModel.CurrencyGenerationInfo));
		}
	}

	private IEnumerator IdleRewardUpdateRoutine()
	{
		// Managers are created only the first time the routine runs; later openings reuse them.
		if (!idleRewardManagers.Any())
		{
			CreateIdleRewardManagers();
		}
		// The loop refreshes at once, then every 60 seconds, until OnClosed stops the runner.
		while (true)
		{
			UpdateIdleReward();
			yield return waitOneMinute;
		}
	}

	private void UpdateIdleReward()
	{
		foreach (CitySelectionElementUI cityUI in view.Value.CityUIs)
		{
			MapId id = cityUI.MapData.Id;
			// Cities without a manager keep their current idle reward display.
			if (idleRewardManagers.TryGetValue(id, out var value))
			{
				cityUI.SetIdleReward(new CurrencyInfo(value.GetIdleReward(), CurrencyType.Soft, id), TimeSpan.FromSeconds(value.IdleTime));
			}
		}
	}

	private void DisableGuests()
	{
		// Renders every layer except Guests while the screen is open.
		camera.Camera.cullingMask = ~LayerMask.GetMask("Guests");
	}

	private void EnableGuests()
	{
		// int.MaxValue sets bits 0 to 30, so layers 0 to 30 render again and layer 31 does not.
		camera.Camera.cullingMask = int.MaxValue;
	}

	private void HandleInteraction()
	{
		Enable();
		// The camera is moved after Enable has opened the view.
		cameraMovement.FocusCamera(InterestPoint.City);
	}

	private void HandleCityAvailableNotificationClick()
	{
		managementCenterView.CityAvailableNotification.SetActive(false);
		HandleInteraction();
		// Opens the screen first, then shows the preview of model.NextMap on top of it.
		HandleMapPreviewClick(model.NextMap);
	}

	private void InitializeView()
	{
		// Reading view.Value inside SetupView creates the view, so this guard, together with the
		// constructor's opposite check, binds the view listeners only once.
		if (!view.IsValueCreated)
		{
			SetupView();
		}
	}

	private void SetupView()
	{
		coroutineRunner.Setup(view.Value);
		AddViewListeners();
	}

	private void AddModelListeners()
	{
		localWallet.OnChange += EvaluateInteractability;
	}

	private void RemoveModelListeners()
	{
		localWallet.OnChange -= EvaluateInteractability;
	}

	private void AddViewListeners()
	{
		view.Value.OnClose += new System.Action(OnClosed);
		view.Value.OnAvailableMapClick += new System.Action<MapId>(HandleAvailableMapClick);
		view.Value.OnUnlockedMapClick += new System.Action<MapId>(HandleUnlockedMapClick);
		view.Value.OnMapPreviewClick += new System.Action<MapId>(HandleMapPreviewClick);
	}

    private void HandleAvailableMapClick(MapId id)
    {
        // The screen closes before the model switches maps.
        Disable();
        model.ChangeMap(id);
        UnityEngine.Debug.Log("dbg-------HandleAvailableMapClick--" + id);
    }

    private void HandleInterstitialCallback()
    {
		// Read from the field because this method can run as the ad's completion callback.
		var mapId = currentMapId;

		UnityEngine.Debug.Log("dbg-------HandleInterstitialCallback------" + mapId);

        //解锁新场景
		Disable();
        model.PromptUnlockNewMap(mapId);

        // The analytics values default to 0 and "0", and each map case overrides them; for
        // example, Map2 gives level 3 and id "11", while Map0 keeps the defaults.
        int levelIndex = 0;
        string levelId = "0";
        switch (mapId) {
        case MapId.Map1:
            levelIndex = 2;
            levelId = "6";
            UnityEngine.Debug.Log("dbg----------------------沙滩足球完成-------------------");
            break;
        case MapId.Map2:
            levelIndex = 3;
            levelId = "11";
            UnityEngine.Debug.Log("dbg----------------------滑雪完成-------------------");
            break;
        case MapId.Map3:
            levelIndex = 4;
            levelId = "16";
            UnityEngine.Debug.Log("dbg----------------------攀岩完成-------------------");
            break;
        case MapId.Map4:
            levelIndex = 5;
            levelId = "21";
            UnityEngine.Debug.Log("dbg----------------------篮球完成-------------------");
            break;
        case MapId.Map0:
            break;
        }
        Zaldetro.Analytics.ZaldetroAnalytics.SetUserLevel(levelIndex);
        Zaldetro.Analytics.ZaldetroAnalytics.StartLevel(levelId);
        Zaldetro.Analytics.ZaldetroAnalytics.FinishLevel("6");
    }

    private void HandleUnlockedMapClick(MapId id)
    {
		currentMapId = id;
		// Map1 never shows the interstitial. For the other maps the ad is shown only if it is
		// ready, and the unlock then goes through the ad callback; otherwise the unlock runs
		// immediately.
		if (id != MapId.Map1 && Zaldetro.Api.ZaldetroAdvert.InterstitialIsReady()) {
			ApplicationSession.ShowIntersAd(HandleInterstitialCallback);
		} else {
			HandleInterstitialCallback();
		}
    }

    private void HandleMapPreviewClick(MapId mapId)
    {
        IMapBalance map = GameSession.Current.Balance.GetMap(mapId);
        // Builds one preview entry per workstation of the map, using minimal entities that carry
        // only the map and workstation ids.
        UnlockableEntityVisualData[] allEntities = (from x in map.Workstations
                                                    select new SimulatedUnlockableEntity(map.Id, x.Id) into x
                                                    select new UnlockableEntityVisualData(x)).ToArray();
        MapVisualData mapVisualData = new MapVisualData(map);
        view.Value.CityPreviewUI.Setup(mapVisualData, allEntities);
        view.Value.CityPreviewUI.SetCurrencyInteractable(model.CanUnlockNewMap(mapId));
        view.Value.CityPreviewUI.SetActive(active: true);
        UnityEngine.Debug.Log("dbg-------HandleMapPreviewClick--" + mapId);
    }

    private void RemoveViewListeners()
	{
		if (view.IsValueCreated)
		{
			// Removing a newly built delegate works because delegates made from the same method
			// and target compare equal.
			view.Value.OnClose -= new System.Action(OnClosed);
			view.Value.OnAvailableMapClick -= new System.Action<MapId>(HandleAvailableMapClick);
			view.Value.OnUnlockedMapClick -= new System.Action<MapId>(HandleUnlockedMapClick);
			view.Value.OnMapPreviewClick -= new System.Action<MapId>(HandleMapPreviewClick);
		}
	}

	public void Dispose()
	{
		model.OnCityManagementInteraction -= HandleInteraction;
		managementCenterView.CityAvailableNotification.OnClick -= new System.Action(HandleCityAvailableNotificationClick);
		RemoveModelListeners();
		RemoveViewListeners();
	}

	void INonStackableUI.Close()
	{
		Disable();
	}

	/// <summary>
	/// Only MapId and Id hold data; every other member throws NotSupportedException and the build
	/// event ignores subscribers, so instances are usable only to build visual data.
	/// </summary>
	private class SimulatedUnlockableEntity : IUnlockableEntity, IIdentifiableWorkstation, IBuildableEntity
	{
		public event System.Action OnAttractionBuilt
		{
			add { }
			remove { }
		}

		public MapId MapId { get; private set; }

		public MapId MinimumPrestige => throw new NotSupportedException();

		public bool IsEntityLocked => throw new NotSupportedException();

		public WorkstationId Id { get; private set; }

		public Number BuildCost => throw new NotSupportedException();

		public bool IsEntityBuilt => throw new NotSupportedException();

		public void Build()
		{
			throw new NotSupportedException();
		}

		public SimulatedUnlockableEntity(MapId mapId, WorkstationId workstationId)
		{
			MapId = mapId;
			Id = workstationId;
		}
	}
}
