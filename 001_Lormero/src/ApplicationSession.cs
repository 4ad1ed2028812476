/*
 * Boots the app once, before the first scene loads. It sets up settings, connectivity, a
 * persistent audio listener, tracking consent, ads, the platform SDKs and the user. It then loads
 * the save and remote balance data before opening the Main scene. The static members stay alive
 * across scene reloads. Pause and ad-availability changes are passed on through static events, and
 * Reload and ReloadWithNewSave restart the Main scene.
 */
using System;
using System.Threading.Tasks;
using Lormero.Ads.Core;
using Lormero.Ads.Utils;
using Lormero.RemoteConfig;
using Lormero.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zaldetro.Api;

/// <summary>
/// App-wide state that outlives the Main scene: settings, user, ads, tracking consent and the save.
/// Boot runs once before the first scene; Reload restarts the Main scene on the loaded save.
/// </summary>
public static class ApplicationSession
{
	/// <summary>
	/// This one object is both the public PauseNotifier and the pause source handed to the ad
	/// manager, so Pause reaches both.
	/// </summary>
	private static readonly PausableSession pausableSession = new PausableSession();

	public static event Action<bool> OnPause;
	public static event Action OnReload;
	public static event Action<bool> OnAvailabilityChanged;

	public static SemanticVersion Version { get; private set; }
	public static GameSettingsModel Settings { get; private set; }
	public static IConnectionVerifier ConnectionVerifier { get; private set; }
	public static IAdManager AdManager { get; private set; }
	public static AppTrackingTransparencyManager AppTrackingTransparencyManager { get; private set; }
	public static User User { get; private set; }
	public static FirebaseManager Firebase { get; private set; }
	public static FacebookManager FacebookManager { get; private set; }
	public static AudioListener AudioListener { get; private set; }
	public static IApplicationPauseNotifier PauseNotifier => pausableSession;
	public static bool? IsApplicationGenuine { get; private set; }
	public static bool IsQuitting { get; private set; }
	public static bool IsShowAdRewards { get; set; }
	public static bool IsPickUpQuestRewards { get; set; }

	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	private static void Initialize()
	{
		// Boot runs without being awaited. The continuation logs its exception only when it
		// faults, because nothing else observes that failure.
		Boot().ContinueWith(task => Debug.LogException(task.Exception), TaskContinuationOptions.OnlyOnFaulted);
	}

	private static async Task Boot()
	{
		IsQuitting = false;
		Version = new SemanticVersion(Application.version);
		MainThread.Initialize();
		JsonSerializationInitializer.Initialize();
		Settings = new GameSettingsModel();

		var connectionVerifier = new ConnectionVerifier(CoroutineRunner.Instance);
		connectionVerifier.Initialize();
		ConnectionVerifier = connectionVerifier;

		var audioListener = new GameObject("AudioListener");
		// Marked DontDestroyOnLoad so the listener survives each load of the Main scene.
		UnityEngine.Object.DontDestroyOnLoad(audioListener);
		AudioListener = audioListener.AddComponent<AudioListener>();

		AppTrackingTransparencyManager = new AppTrackingTransparencyManager();
		// Must come after the tracking-transparency manager is built, because its Model is passed
		// in here.
		AdManager = AdManagerFactory.Create(pausableSession, null, AnalyticsManager.Instance, new AdsAnalyticsSettings(),
			ConnectionVerifier, AppTrackingTransparencyManager.Model);
		// Ad-manager availability is re-raised through the static event, so listeners never
		// subscribe to AdManager directly.
		AdManager.OnAvailabilityChanged += available => OnAvailabilityChanged?.Invoke(available);
		AdManager.SetDummyProvider();

		Firebase = new FirebaseManager();
		FacebookManager = new FacebookManager();
		User = new User();
		ZaldetroSDK.initSDK();

		// The save is awaited before PlatformAutoLogin is read and before any remote data is
		// fetched.
		await Persistence.Load();
		if (Settings.PlatformAutoLogin)
		{
			User.SignIn();
		}
		RemoteSettings.Fetch();
		// The balance load runs on a thread-pool thread, and Boot resumes only after it finishes.
		await Task.Run(() => RemoteGameBalanceSettings.Instance.Load());
		var appValidator = new AppValidator();
		IsApplicationGenuine = appValidator.IsAppValid;
		appValidator.SendValidationReport();

		// Main loads only after every awaited step has succeeded. If an earlier step throws, Boot
		// never reaches this line, and the exception is only logged.
		SceneManager.LoadScene(SceneNames.Main);
	}

	public static void ShowVideoAd(string source, Action onRewarded)
	{
		AdManager.ShowAd(source, onRewarded);
	}

	public static void ShowIntersAd(Action onClosed)
	{
		ZaldetroAdvert.SetInterstitialDelegate(adEvent =>
		{
			// Only the close event is handled. It reports whether a rewarded video is ready and
			// then runs the caller's callback; other interstitial events are ignored.
			if (adEvent == ZaldetroConstants.AdEvent.AdEventClose)
			{
				OnAvailabilityChanged?.Invoke(ZaldetroAdvert.VideoIsReady());
				onClosed?.Invoke();
			}
		});
		ZaldetroAdvert.ShowInterstitialAd(false);
	}

	public static void Pause(bool paused)
	{
		// Listeners hear about the pause before the pausable session changes state. On resume,
		// remote settings are fetched again.
		OnPause?.Invoke(paused);
		pausableSession.Pause(paused);
		if (!paused)
		{
			RemoteSettings.Fetch();
		}
	}

	public static void Quit()
	{
		IsQuitting = true;
	}

	public static void Reload()
	{
		// Raised before the scene load so listeners can release scene-bound state first.
		OnReload?.Invoke();
		SceneManager.LoadScene(SceneNames.Main);
	}

	public static async void ReloadWithNewSave(GameSaveFile gameSaveFile)
	{
		// Reload waits until the overwrite has finished. As an async void method, its failures
		// cannot be caught by the caller.
		await Persistence.Overwrite(gameSaveFile);
		Reload();
	}
}
