/*
 * Holds the managers of one map, filled in two stages. The map and calendar managers arrive
 * through setters while the map loads. The rest arrive through CompleteInitialization, which sets
 * Initialized and raises OnGameContextInitialized. The constructor makes the context Current at
 * once, before any manager exists, so code reading Current may find null managers until
 * Initialized is true. Dispose disposes whichever managers were set.
 */
using System;

/// <summary>
/// Everything that belongs to one loaded map. GameSession.ChangeGameContext builds a new one and
/// disposes the old.
/// </summary>
public class GameContext : IDisposable
{
	public static GameContext Current { get; private set; }

	/// <summary>
	/// Static, so listeners hear the completion of every context, not of one instance.
	/// </summary>
	public static event Action OnGameContextInitialized;

	public MapId Id => this.data.Id;
	public readonly ICoroutineRunner CoroutineRunner;

	public bool Initialized { get; private set; }
	public MapManager MapManager { get; private set; }
	public CalendarManager CalendarManager { get; private set; }
	public AdPlacementsManager AdPlacementsManager { get; private set; }
	public IdleRewardManager IdleReward { get; private set; }
	public QuestManager QuestManager { get; private set; }
	public NonStackableUIController NonStackableUIController { get; private set; }

	private readonly GameContextData data;

	public GameContext(GameContextData data, ICoroutineRunner coroutineRunner)
	{
		this.data = data;
		this.CoroutineRunner = coroutineRunner;
		Current = this;
	}

	public void SetMapManager(MapManager mapManager)
	{
		this.MapManager = mapManager;
	}

	public void SetCalendarManager(CalendarManager calendarManager)
	{
		this.CalendarManager = calendarManager;
	}

	public void CompleteInitialization(IdleRewardManager idleReward, AdPlacementsManager adPlacementsManager,
		QuestManager questManager, NonStackableUIController nonStackableUIController)
	{
		this.IdleReward = idleReward;
		this.AdPlacementsManager = adPlacementsManager;
		this.QuestManager = questManager;
		this.NonStackableUIController = nonStackableUIController;
		this.Initialized = true;
		OnGameContextInitialized?.Invoke();
	}

	public void Dispose()
	{
		this.MapManager?.Dispose();
		this.AdPlacementsManager?.Dispose();
		this.CalendarManager?.Dispose();
		this.IdleReward?.Dispose();
		this.QuestManager?.Dispose();
		this.NonStackableUIController?.Dispose();
		// Current is cleared only if it still points at this context, so disposing a replaced
		// context leaves a newer one in place.
		if (Current == this)
		{
			Current = null;
		}
	}
}
