/*
 * Shows one city entry through a set of state components handled by a manual state machine that is
 * built from this object's transform. Setup stores the map data and writes its icon, name and
 * description into every state. The Set...State methods switch the active state and configure it.
 * Clicks raised by the states are passed on as events that carry the stored map's id, so Setup
 * must run before any click arrives.
 */
using System;
using UnityEngine;

public class CitySelectionElementUI : MonoBehaviour, IInteractable
{
	public MapVisualData MapData { get; private set; }

	/// <summary>
	/// Setting this writes the same flag to every state. The Locked and Current states ignore it,
	/// so it only affects Available's button and Unlocked's currency button.
	/// </summary>
	public bool Interactable
	{
		get => interactable;
		set
		{
			interactable = value;
			foreach (var state in stateMachine.States)
			{
				state.Interactable = interactable;
			}
		}
	}

	private void Awake()
	{
		// Awake and Setup both build the state machine only if it is not yet built, so Setup works
		// even when it runs before Awake and the machine is never built twice.
		if (!stateMachine.Initialized)
		{
			stateMachine.Setup(transform);
		}

		AddListeners();
	}

	public void Setup(MapVisualData mapPrestige)
	{
		if (!stateMachine.Initialized)
		{
			stateMachine.Setup(transform);
		}

		MapData = mapPrestige;

		var mapName = mapPrestige.MapName;

		foreach (var state in stateMachine.States)
		{
			state.Initialize(mapPrestige.MapIcon, mapName, mapPrestige.MapDescription);
		}
	}

	public void SetLockedState(CurrencyInfo cost, int requiredAttractions)
	{
		stateMachine.ChangeState<CitySelectionElementUIStateLocked>().Setup(cost, requiredAttractions);
	}

	public void SetAvailableState(int unlockedAttractions, int totalAttractions) =>
		stateMachine.ChangeState<CitySelectionElementUIStateAvailable>().Setup(unlockedAttractions, totalAttractions);

	public void SetUnlockedState(CurrencyInfo cost, bool canSpend) =>
		stateMachine.ChangeState<CitySelectionElementUIStateUnlocked>().Setup(cost, canSpend);

	public void SetCurrentState(int unlockedAttractions, int totalAttractions) =>
		stateMachine.ChangeState<CitySelectionElementUIStateCurrent>().Setup(unlockedAttractions, totalAttractions);

	public void SetIdleReward(CurrencyInfo idleReward, TimeSpan idleTime)
	{
		var availableState = stateMachine.GetState<CitySelectionElementUIStateAvailable>();

		// The reward is written only while Available is the active state; calls made in any other
		// state are dropped, not stored for later.
		if (availableState == stateMachine.ActiveState)
		{
			availableState.SetIdleReward(idleReward, idleTime);
		}
	}

	/// <summary>
	/// Targets the Unlocked state directly, whether or not it is the active state.
	/// </summary>
	public void SetCurrencyInteractable(bool interactable) =>
		stateMachine.GetState<CitySelectionElementUIStateUnlocked>().Interactable = interactable;

	private void AddListeners()
	{
		stateMachine.GetState<CitySelectionElementUIStateAvailable>().OnAvailableMapClick += RaiseOnAvailableMapClick;
		stateMachine.GetState<CitySelectionElementUIStateUnlocked>().OnUnlockedMapClick   += RaiseOnUnlockedMapClick;

		// Locked and Unlocked both send their preview buttons to the same relay and event.
		stateMachine.GetState<CitySelectionElementUIStateLocked>().OnMapPreviewClick   += RaiseOnMapPreviewClick;
		stateMachine.GetState<CitySelectionElementUIStateUnlocked>().OnMapPreviewClick += RaiseOnMapPreviewClick;
	}

	private void RaiseOnAvailableMapClick()  => OnAvailableMapClick.Invoke(MapData.Id);
	private void RaiseOnUnlockedMapClick()   => OnUnlockedMapClick.Invoke(MapData.Id);
	private void RaiseOnMapPreviewClick()    => OnMapPreviewClick.Invoke(MapData.Id);

	private readonly ManualStateMachine<CitySelectionElementUIState> stateMachine = new();

	public event Action<MapId> OnAvailableMapClick;
	public event Action<MapId> OnUnlockedMapClick;
	public event Action<MapId> OnMapPreviewClick;

	private bool interactable;
}
