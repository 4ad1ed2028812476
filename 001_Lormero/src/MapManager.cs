/*
 * Owns one playable map for the current game context. The constructor settles the map id, builds
 * the epic-upgrade, modifier and management-center models, and routes the management center's
 * unlock and change events. Initialize then loads the map scene additively. The scene-loaded
 * callback builds the view, model and UI controllers, and once the view reports it is initialized,
 * CompleteInitialization starts guests and generators, fades out whichever transition covered the
 * load and raises OnInitializationComplete. Changing map fades to black before asking the session
 * for a new context, and Dispose unloads the scene and the models it created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lormero.Ads.Core;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public class MapManager : IDisposable
{
	/// <summary>
	/// The scene name is this prefix followed by the map id's integer value, so a map whose id has
	/// the value 3 loads "Map3"; CreateMap and Dispose must build it the same way.
	/// </summary>
	private const string MAP_PREFIX = "Map";

	public MapModel ActiveMap { get; private set; }
	public MapView ActiveMapView { get; private set; }
	public MapUIView ActiveMapUIView { get; private set; }

	public readonly MapModifiers Modifiers;
	public readonly GuestViewFactory GuestViewFactory;
	public readonly ManagementCenterModel ManagementCenter;
	public readonly EpicUpgradeManagerModel EpicUpgrades;

	public MapUIController MapUIController { get; private set; }

	public readonly PrestigeAnimationManager PrestigeAnimationManager = new PrestigeAnimationManager();

	public event Action OnInitializationComplete;
	public event Action OnGameContextChangeRequest;
	
	private readonly GameContextData currentGameData;
	private readonly IWalletsProvider walletsProvider;
	private readonly IAppTrackingTransparencyModel att;

	private Scene mapScene;

	/// <summary>
	/// Stays true until the first CompleteInitialization finishes, so the initial guest wave spawns
	/// only once for this manager.
	/// </summary>
	private bool firstInitialization = true;
	/// <summary>
	/// Captured before prestige is applied, because prestige replaces the Invalid id that marks a
	/// first map.
	/// </summary>
	private readonly bool isFirstMap;
	private MapId MapId => currentGameData.Id;

	public MapManager(IReadOnlyDictionary<MapId, GameContextData> allGameData, GameContextData currentGameData,
		IWalletsProvider walletsProvider, IAppTrackingTransparencyModel att)
	{
		this.currentGameData = currentGameData;
		this.walletsProvider = walletsProvider;
		this.att = att;

		this.GuestViewFactory = new GuestViewFactory();

		// Runs before EpicUpgrades and ManagementCenter are built, so both see the corrected map
		// id. Invalid means no map has been played yet: prestige is applied to the first map here.
		this.isFirstMap = MapId == global::MapId.Invalid;
		if (this.isFirstMap)
		{
			currentGameData.ApplyPrestige(GameSession.Current.Balance.GetFirstMap());
		}
		// Runs after any prestige, so a first map already has a valid id and is checked against
		// the balance too.
		TryRestoreMapId();

		var balance = GameSession.Current.Balance;
		this.EpicUpgrades = new EpicUpgradeManagerModel(MapId, currentGameData.EpicUpgrades,
			EpicUpgradeRemoteSettings.Instance, walletsProvider);
		// Built from EpicUpgrades' modifiers, so EpicUpgrades must exist first, and
		// ManagementCenter receives these modifiers.
		this.Modifiers = new MapModifiers(this.EpicUpgrades.Modifiers, GameSession.Current.TimedBoostManager);
		this.ManagementCenter =
			ManagementCenterModelFactory.CreateManagementCenterModel(allGameData, currentGameData, balance,
				GameSession.Current.Player.WalletsManager, Modifiers);
		
		this.ManagementCenter.OnNewMapUnlockPrompt += HandleNewMapUnlockPrompt;
		// Unlocking a map and requesting a map change both go through the same fade-and-switch
		// path.
		this.ManagementCenter.OnNewMapUnlock += ChangeMap;
		this.ManagementCenter.OnMapChangeRequest += ChangeMap;
	}

	/// <summary>
	/// Must be called once after construction; isFirstMap was already decided in the constructor.
	/// </summary>
	public void Initialize()
	{
		// On the first map the starting currency is granted before the scene loads.
		if (this.isFirstMap)
		{
			HandleFirstMapInitialization();
		}

		this.GuestViewFactory.Initialize();
		CreateMap();
	}

	/// <summary>
	/// A saved id missing from the balance falls back to the highest map key; with maps 1, 2 and 3
	/// present, a missing id becomes 3. An Invalid id is left as it is.
	/// </summary>
	private void TryRestoreMapId()
	{
		if (MapId == global::MapId.Invalid)
		{
			return;
		}

		if (!GameSession.Current.Balance.TryGetMap(MapId, out _))
		{
			this.currentGameData.OverrideMapId(GameSession.Current.Balance.Maps.Keys.Max());
		}
	}

	/// <summary>
	/// Guest spawning waits for the Start tutorial step, and timed generators wait for the
	/// FinalExplanation step.
	/// </summary>
	private void StartMap()
	{
		var tutorialModel = GameSession.Current.TutorialModel;

		if (tutorialModel.IsStepComplete(TutorialStepId.Start))
		{
			if (firstInitialization)
			{
				// Sound effects are switched off while the initial wave spawns and switched back
				// on afterwards.
				GameSession.Current.AudioModel.SFX.SetActive(false);
				this.ActiveMap.GuestGenerator.SpawnInitialGuestWave();
				GameSession.Current.AudioModel.SFX.SetActive(true);
			}

			this.ActiveMap.GuestGenerator.StartGuestSpawningRoutine();
		}

		if (tutorialModel.IsStepComplete(TutorialStepId.FinalExplanation))
		{
			this.ActiveMap.TimedGenerators.ForEach(x => x.Start(false));
		}
	}

	private void CreateMap()
	{
		// Subscribed before loading; the handler removes itself, so it reacts only to this one
		// load.
		SceneManager.sceneLoaded += HandleSceneLoaded;
		SceneManager.LoadScene(MAP_PREFIX + ((int) MapId), LoadSceneMode.Additive);
	}

	private void HandleSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		SceneManager.sceneLoaded -= HandleSceneLoaded;

		this.mapScene = scene;
		// Making the map scene active means objects created from here on are placed in it rather
		// than in the scene that was active before.
		SceneManager.SetActiveScene(mapScene);

		var mapView = MapViewFactory.CreateMapView(mapScene);
		this.ActiveMapView = mapView;
		this.ActiveMapView.Initialize();

		// Built after the view, because the map data takes the view's timed generator ids, ground
		// container and extra-guest spawn range.
		this.ActiveMap = new MapModel(this.currentGameData, this.ManagementCenter.UnlockableEntities,
			MapDataFactory.Create(this.MapId,
				mapView.TimedGenerators.Select(x => x.Id).ToArray(),
				mapView.GroundContainer,
				this.Modifiers,
				mapView.ExtraGuestsTransportStop.SpawnRange)
			, this.walletsProvider, mapView,
			TimeProvider.Instance, RandomProvider.Instance,
			GameSession.Current.TimedBoostManager.IncomeBoost,
			GameSession.Current.TimedBoostManager.GuestMoveSpeedBoosts,
			RemoteIncomeGenerationSettings.Instance);

		var mapController = new MapController(ActiveMap, ManagementCenter, mapView, GuestViewFactory,
			GameSession.Current.CameraManager.ActiveCamera,
			GameSession.Current.UIManager.FullscreenRaycastBlocker,
			GameContext.Current.CalendarManager.Model,
			GameSession.Current.TutorialModel);

		this.ActiveMapUIView = MapViewFactory.CreateMapUIView();
		this.MapUIController =
			MapControllerFactory.CreateMapUIController(this.EpicUpgrades, this.ActiveMap, this.ManagementCenter,
				GameSession.Current.Player.WalletsManager, ActiveMapUIView);

		// Bounds are set before the camera moves to its initial position and dragging is enabled.
		GameSession.Current.CameraManager.SetCameraBounds(mapView.CameraBounds);
		GameSession.Current.CameraManager.ActiveCamera.MoveToInitialPosition();
		GameSession.Current.CameraManager.EnableDrag();

		// The view may finish initializing right away or later; in both cases
		// CompleteInitialization runs once.
		if (this.ActiveMapView.Initialized)
		{
			CompleteInitialization();
		}
		else
		{
			this.ActiveMapView.OnInitializationComplete += CompleteInitialization;
		}
	}

	private void CompleteInitialization()
	{
		// Removing a handler that was never added has no effect, so this is fine on the immediate
		// path too.
		this.ActiveMapView.OnInitializationComplete -= CompleteInitialization;

		StartMap();

		// A fade-to-black transition comes from ChangeMap, and a prestige transition comes from
		// the new-map unlock prompt.
		if (GameSession.Current.UIManager.SceneTransitions.FadeToBlackSceneTransition.Showing)
		{
			GameSession.Current.UIManager.SceneTransitions.FadeToBlackSceneTransition.FadeOut(0.5f);
		}

		if (GameSession.Current.UIManager.SceneTransitions.PrestigeSceneTransition.Showing)
		{
			GameSession.Current.CameraManager.ActiveCamera.ResetZoom();
			PrestigeAnimationManager.PlayPrestigeAnimation(GameSession.Current.CameraManager.ActiveCamera,
				GameSession.Current.UIManager.FullscreenRaycastBlocker);
			GameSession.Current.UIManager.SceneTransitions.PrestigeSceneTransition.FadeOut(1);
		}

		OnInitializationComplete?.Invoke();

		// The tracking-consent prompt is scheduled with a delay of 1, only after the Welcome step
		// and only while consent is still undefined.
		if (GameSession.Current.TutorialModel.IsStepComplete(TutorialStepId.Welcome) &&
		    !att.IsConsentDefined)
		{
			GameSession.Current.CoroutineRunner.DelayCall(1, att.Initialize);
		}

		// Cleared last, so StartMap above still saw the first-initialization value.
		firstInitialization = false;
	}

	private void HandleFirstMapInitialization()
	{
		ManagementCenter.EarnInitialCurrency();
	}

	/// <summary>
	/// The prestige transition covers the screen first, and the unlock is confirmed only in the
	/// fade-in callback.
	/// </summary>
	private void HandleNewMapUnlockPrompt(MapId newMap)
	{
		GameSession.Current.UIManager.SceneTransitions.PrestigeSceneTransition.Setup(newMap);
		GameSession.Current.UIManager.SceneTransitions.PrestigeSceneTransition.FadeIn(() => 
			ManagementCenter.ConfirmUnlockNewMap(newMap));
	}

	private void ChangeMap(MapId map)
	{
		// Listeners hear OnGameContextChangeRequest inside the fade callback, just before the
		// session switches context.
		GameSession.Current.UIManager.SceneTransitions.FadeToBlackSceneTransition.FadeIn(() =>
		{
			OnGameContextChangeRequest?.Invoke();
			GameSession.Current.ChangeGameContext(map);
		});
	}

	/// <summary>
	/// The scene is unloaded by name only if it is loaded. ActiveMap and MapUIController exist only
	/// after the scene callback ran, so they are null-checked.
	/// </summary>
	public void Dispose()
	{
		var mapName = MAP_PREFIX + ((int) MapId);
		if (SceneManager.GetSceneByName(mapName).isLoaded)
		{
			SceneManager.UnloadSceneAsync(mapName);
		}

		this.EpicUpgrades.Dispose();
		this.ManagementCenter.Dispose();
		this.ActiveMap?.Dispose();
		this.MapUIController?.Dispose();
	}
}
