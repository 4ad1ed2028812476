/*
 * Builds the session once in Start from the loaded save, in the order the constructors depend on,
 * then loads a map with ChangeGameContext. Loading a map has two steps. ChangeGameContext disposes
 * the old context, prepares the map's data, context and MapManager, and starts map initialization.
 * HandleMapReady runs when the map reports ready and builds the managers that need the map's
 * generation info and UI, which completes the context. Update turns unscaled frame time into whole
 * seconds of play time. The pause, quit and destroy handlers save, schedule notifications and
 * dispose the session's parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lormero.Notifications;
using UnityEngine;

/// <summary>
/// The root of the Main scene: builds the session's parts in the order their constructors need,
/// swaps the per-map GameContext and runs the pause and play-time lifecycle.
/// </summary>
public class GameSession : MonoBehaviour
{
	public static GameSession Current { get; private set; }

	[SerializeField] private AudioData audioData = default;

	public event Action OnGameContextChange;

	public GameContext ActiveContext { get; private set; }
	public IReadOnlyDictionary<MapId, GameContextData> AllGameData { get; private set; }
	public MapId ActiveMapId => this.sessionData.ActiveMapId;
	public IGameBalance Balance { get; private set; }
	public Analytics Analytics { get; private set; }
	public CoroutineRunner CoroutineRunner { get; private set; }
	public TimedBoostManager TimedBoostManager { get; private set; }
	public Player Player { get; private set; }
	public ICatalogModel ItemCatalog { get; private set; }
	public AudioModel AudioModel { get; private set; }
	public UIManager UIManager { get; private set; }
	public CameraManager CameraManager { get; private set; }
	public TutorialModel TutorialModel { get; private set; }
	public IManagementCenterWrapper ManagementCenterWrapper { get; private set; }
	public IAdPlacementsWrapper AdPlacementsWrapper { get; private set; }
	public MigrationFeedbackModel MigrationFeedbackModel { get; private set; }
	public ILocalNotificationManager LocalNotificationManager { get; private set; }
	public ReviewManager ReviewManager { get; private set; }
	public IAPManager IAPManager { get; private set; }
	public CloudSaveManager CloudSaveManager { get; private set; }
	public NotificationPermissionManager NotificationPermissionManager { get; private set; }

	private GameSaveModel save;
	private GameSessionData sessionData;
	private CloudBackupManager cloudBackupManager;
	private AchievementManager achievementManager;
	private CloseGamePopupManager closeGamePopupManager;
	private float unsavedPlayTime;
	private bool migrationFeedbackInitialized;

	private void Awake()
	{
		// Current is set in Awake, but its properties stay null until Start has built them.
		Current = this;
	}

	private void Start()
	{
		// The save has already been loaded by Persistence, and every later step reads its parts
		// from it.
		this.save = Persistence.GameSaveFile.Model;
		this.sessionData = this.save.GameSessionData;
		this.AllGameData = this.save.GameContextsData;

		this.Balance = new GameBalance(RemoteGameBalanceSettings.Instance);
		// The balance is generated here, before ChangeGameContext looks maps up in it.
		this.Balance.GenerateAndCacheBalance();

		this.Analytics = new Analytics(this.save.AnalyticsModel);
		ApplicationSession.AdManager.UpdateLocalAnalyticsInstance(this.Analytics);
		this.CoroutineRunner = CoroutineRunner.Instance;
		this.TimedBoostManager = new TimedBoostManager(this.sessionData.TimedBoostManagerData, this.CoroutineRunner);

		this.Player = new Player(this.save.PlayerModel, this.save.AnalyticsModel);
		// The saved map's wallet is made active now. ChangeGameContext does it again for the map
		// it actually loads.
		this.Player.WalletsManager.ChangeActiveWallet(this.sessionData.ActiveMapId);
		this.ItemCatalog = new CatalogModel(RemoteCatalogSettings.Instance);
		this.AudioModel = new AudioModel(ApplicationSession.Settings, this.audioData, AudioSourceFactory.Instance, this.CoroutineRunner);

		this.UIManager = new UIManager();
		this.UIManager.InitializeComponents();
		this.CameraManager = new CameraManager();
		this.CameraManager.Initialize();
		// The UI camera comes from the camera manager, so the camera manager is initialized first.
		this.UIManager.SetCamera(this.CameraManager.ActiveCamera.Camera);

		// A save with no tutorial data starts from a fresh TutorialData.
		this.TutorialModel = TutorialModelFactory.Create(this, this.sessionData.Tutorial ?? new TutorialData());
		this.ManagementCenterWrapper = new GameSessionManagementCenterWrapper();
		this.AdPlacementsWrapper = new AdPlacementsWrapper();
		this.MigrationFeedbackModel = new MigrationFeedbackModel();
		this.MigrationFeedbackModel.Initialize(Persistence.MigrationsInfo);
		this.LocalNotificationManager = new LocalNotificationManager();
		this.ReviewManager = new ReviewManager(this.Analytics, RemoteReviewSettings.Instance, this.TutorialModel, this.ManagementCenterWrapper);

		// An empty save has no contexts, so Invalid is passed and ChangeGameContext falls back to
		// the balance's first map. HandleMapReady reads IAPManager, which is only created below,
		// so it depends on the map's ready event being raised after Start gets past these lines.
		ChangeGameContext(this.AllGameData.Count == 0 ? MapId.Invalid : this.sessionData.ActiveMapId);

		this.IAPManager = new IAPManager(this.save.PlayerModel.IAPData, this.sessionData.NoAdsData,
			this.sessionData.AdPlacementsData, this.sessionData.DailyRewardData, this.sessionData.OfferRepetitionProgress);
		// The persistent UI is initialized only once IAPManager exists.
		this.UIManager.PersistentUI.InitializeComponents();
		this.IAPManager.Initialize();

		var att = ApplicationSession.AppTrackingTransparencyManager.Model;
		this.CloudSaveManager = new CloudSaveManager(this.UIManager.PersistentUI, att);
		this.cloudBackupManager = new CloudBackupManager();
		ApplicationSession.AppTrackingTransparencyManager.InitializeView();
		this.closeGamePopupManager = new CloseGamePopupManager();
		// The daily reward is initialized after IAPManager.Initialize.
		this.IAPManager.OfferManager.DailyReward.Initialize();

		// The tutorial is initialized near the end, after the first context has been requested and
		// the IAP, cloud and popup managers exist.
		this.TutorialModel.Initialize();
		this.NotificationPermissionManager = new NotificationPermissionManager(this.sessionData.NotificationPermissionData);
		this.LocalNotificationManager.Initialize();
	}

	public void ChangeGameContext(MapId id)
	{
		// Listeners run before the old context is disposed, so ActiveContext still refers to it
		// during the event.
		OnGameContextChange?.Invoke();
		this.ActiveContext?.Dispose();

		// Invalid resolves to the balance's first map. Any other id is looked up as given.
		var mapBalance = this.Balance.GetMap(id == MapId.Invalid ? this.Balance.GetFirstMap() : id);
		var workstationIds = mapBalance.Workstations.Select(x => x.Id).ToList();
		// Saved data is reused when it exists. Otherwise new data is made with the map's
		// workstation ids, and in both cases it is written into the save under the balance map's
		// id.
		var data = this.save.GetGameContextModel(id) ?? new GameContextData(id, workstationIds);
		this.save.GameContextsData[mapBalance.Id] = data;

		// The constructor makes this context GameContext.Current.
		var context = new GameContext(data, this.CoroutineRunner);
		this.ActiveContext = context;
		var mapManager = new MapManager(this.AllGameData, data, this.Player.WalletsManager,
			ApplicationSession.AppTrackingTransparencyManager.Model);
		context.SetMapManager(mapManager);
		// Achievements are disposed and rebuilt on every map change.
		this.achievementManager?.Dispose();
		this.achievementManager = new AchievementManager(this.sessionData);
		this.achievementManager.Initialize();

		this.sessionData.ActiveMapId = data.Id;
		data.UpdateWorkstations(workstationIds);
		// The wallet follows the loaded map, so soft currency goes to that map's wallet.
		this.Player.WalletsManager.ChangeActiveWallet(data.Id);

		context.SetCalendarManager(new CalendarManager(this.sessionData.SportsCalendar));
		// The handler is attached before Initialize, so a ready event raised during Initialize is
		// still caught.
		mapManager.OnInitializationComplete += HandleMapReady;
		mapManager.Initialize();
	}

	private void HandleMapReady()
	{
		var context = this.ActiveContext;
		var mapManager = context.MapManager;
		// Detaching the handler keeps it to one run per MapManager.
		mapManager.OnInitializationComplete -= HandleMapReady;

		// AllGameData is the same dictionary that ChangeGameContext wrote to.
		var data = this.AllGameData[context.Id];
		var offers = this.IAPManager.OfferManager;
		var wallets = this.Player.WalletsManager;
		var currencyGenerationInfo = mapManager.ActiveMap.CurrencyGenerationInfo;
		// The map-level idle reward uses this map's soft currency wallet, the shared income boost
		// and the map's generation info.
		var idleReward = new IdleRewardManager(data.Id, offers.IncreasedOfflineTime, offers.NoAds,
			RemoteIdleRewardSettings.Instance, DateTimeProvider.Instance, ApplicationSession.AdManager,
			currencyGenerationInfo, this.TutorialModel, this.Analytics, AnalyticsManager.Instance,
			new MapIdleRewardManager(data.Id, data.IdleReward, offers.IncreasedOfflineTime,
				RemoteIdleRewardSettings.Instance, DateTimeProvider.Instance, wallets.GetSoftCurrencyWallet(data.Id),
				this.TimedBoostManager.IncomeBoost, currencyGenerationInfo));

		var adPlacements = new AdPlacementsManager(this.sessionData.AdPlacementsData, offers.NoAds, offers.PopupOffers,
			ApplicationSession.AdManager, context.CoroutineRunner, this.UIManager, idleReward, this.AudioModel.SFX,
			this.CameraManager.ActiveCamera, this.TimedBoostManager.IncomeBoost, mapManager,
			this.IAPManager.StoreListener, wallets);
		// Ad placements are always constructed, but they are initialized here only once the
		// tutorial's final explanation step is complete.
		if (this.TutorialModel.IsStepComplete(TutorialStepId.FinalExplanation))
		{
			adPlacements.Initialize();
		}

		var questManager = new QuestManager(this.sessionData.QuestData);
		var mapUI = mapManager.MapUIController;
		var nonStackableUIController = new NonStackableUIController(mapUI.CityManagement, mapUI.ManagementCenter,
			mapUI.Entrance, mapUI.Attraction, context.CalendarManager.UIController,
			adPlacements.ProductionMultiplierController, this.UIManager.PersistentUI.SettingsUI,
			this.IAPManager.ShopManager.ShopUIController, questManager.UIController,
			offers.SoftCurrencyOfferPopupUIController);

		// The context is completed before the idle reward is shown.
		context.CompleteInitialization(idleReward, adPlacements, questManager, nonStackableUIController);
		idleReward.Show();
		// The flag keeps migration feedback to once per session, not once per map change.
		if (!this.migrationFeedbackInitialized)
		{
			this.migrationFeedbackInitialized = true;
			new MigrationFeedbackManager().Initialize();
		}
	}

	private void Update()
	{
		// Unscaled time keeps play time independent of Time.timeScale. Only whole seconds are
		// reported: with 1.3 accumulated, 1 second is sent and 0.3 is carried over.
		this.unsavedPlayTime += Time.unscaledDeltaTime;
		if (this.unsavedPlayTime >= 1)
		{
			var seconds = (long)this.unsavedPlayTime;
			this.unsavedPlayTime -= seconds;
			this.Analytics.UpdateSessionTime(seconds);
			this.Analytics.UpdateTotalPlayTime(seconds);
		}
	}

	private void OnApplicationPause(bool paused)
	{
		ApplicationSession.Pause(paused);
		if (paused)
		{
			// The flush task is started but not awaited.
			_ = Persistence.Flush();
			// Notifications are scheduled when the app goes to the background and cancelled when
			// it returns.
			this.LocalNotificationManager.ScheduleAll();
		}
		else
		{
			this.LocalNotificationManager.CancelAll();
		}
	}

	private void OnApplicationQuit()
	{
		ApplicationSession.Quit();
		_ = Persistence.Flush();
	}

	private void OnDestroy()
	{
		// Null checks cover the parts that Start or a map load never got to create.
		this.ActiveContext?.Dispose();
		this.achievementManager?.Dispose();
		this.NotificationPermissionManager?.Dispose();
		this.closeGamePopupManager?.Dispose();
		this.cloudBackupManager?.Dispose();
		this.CloudSaveManager?.Dispose();
		this.IAPManager?.Dispose();
		this.TutorialModel?.Dispose();
		this.AudioModel?.Dispose();
		this.CameraManager?.Dispose();
		if (Current == this)
		{
			Current = null;
		}
	}
}
