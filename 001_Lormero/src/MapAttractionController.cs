/*
 * Drives the world-space presentation of a built attraction: queue line, grandstand, lettering,
 * fireworks, confetti and currency particles. It reacts to round, boost, bonus, guest and
 * epic-upgrade events from the model. The constructor wires evolution sub-controllers for the
 * attraction, its line and its grandstand, subscribes to events and only then initializes them.
 * Each time the line mesh changes, a fresh QueueController is built from the new waypoints. Click
 * and dispose wiring comes from the MapEntityController base.
 */
using System.Linq;

public class MapAttractionController : MapEntityController<MapAttractionModel, MapAttractionView>
{
	private readonly LineEvolutionController lineEvolutionManager;
	private readonly GrandstandEvolutionController grandstandEvolutionManager;
	private readonly LetteringController letteringController;
	private QueueController queueController;
	private readonly AttractionEvolutionController evolutionManager;
	private readonly IEpicUpgradeManagerModel epicUpgrades;
	private readonly ISoundEffectsModel audioModel;

	public MapAttractionController(MapAttractionModel model, IEpicUpgradeManagerModel epicUpgrades, MapAttractionView view,
		ISoundEffectsModel audioModel) : base(model, view, audioModel)
	{
		this.epicUpgrades = epicUpgrades;
		this.audioModel = audioModel;

		// The evolution controllers are created before AddListeners, because the listeners
		// reference view.LineView and view.Grandstand, and initialized after it.
		evolutionManager = new AttractionEvolutionController(model, view);
		lineEvolutionManager = new LineEvolutionController(model, view.LineView, model.QueueSpacing);
		letteringController = LetteringControllerFactory.Create(view);
		grandstandEvolutionManager = new GrandstandEvolutionController(model, view.Grandstand);

		view.SetCurrencyParticlesTexture(ResourcesDatabase<CurrencyDatabase>.Instance.GetByMap(model.MapId).HighQualityIcon.texture);

		// Subscribing before initialization means mesh-change events raised while the controllers
		// initialize reach this controller.
		AddListeners();

		evolutionManager.Initialize();
		lineEvolutionManager.Initialize();
		//line needs to be initialized before grandstand so the seated guest don't stand before being seated
		grandstandEvolutionManager.Initialize();

		letteringController.SetViews(view.LetteringViews);

		// A workstation boost already active at creation gets no activation event, so it is
		// replayed here to show confetti.
		if (model.IncomeBoostModifier.AnyWorkstationBoostActive)
			OnIncomeBoostActivated(model.IncomeBoostModifier.ActiveBoosts.First(x => x.BoostType == TimedBoostType.Workstation));
	}

	private void HandleEpicUpgradeBought(int id)
	{
		if (epicUpgrades.GetUpgrade(id).WorkstationId == model.Id)
			view.PlayMilestoneAnimation();
	}

	private void OnLineMeshChanged()
	{
		if (view.LineView.QueueView != null)
		{
			// Waypoints are pushed to the model before the new QueueController is built, because
			// its constructor immediately computes the queue end through the model.
			model.SetQueueWaypoints(view.LineView.QueueView.Waypoints);
			// Disposing the previous queue controller detaches it from model.OnQueueUpgrade before
			// it is replaced.
			queueController?.Dispose();
			queueController = new QueueController(model, view.LineView.QueueView);
		}

		if (view.LineView.ExitLineView != null)
		{
			model.SetExitLineWaypoints(view.LineView.ExitLineView.Waypoints);
		}
	}

	private void OnGrandstandMeshChanged()
	{
		if (view.Grandstand.Seatings != null)
		{
			model.SetGrandstandSeats(view.Grandstand.Seatings.Seats);
		}
	}

	private void AddListeners()
	{
		model.GuestInteractionManager.OnGuestInteracted += HandleGuestInteraction;
		model.RoundRunner.OnRoundStarted += OnRoundStarted;
		model.RoundRunner.OnRoundEnded += OnRoundEnded;
		model.OnBonusLevelReached += HandleBonusLevelReached;
		model.IncomeBoostModifier.OnBoostActivated += OnIncomeBoostActivated;
		model.IncomeBoostModifier.OnBoostExpired += OnIncomeBoostExpired;

		epicUpgrades.OnUpgradeBought += HandleEpicUpgradeBought;
		view.OnMeshChanged += OnMeshChanged;
		view.LineView.OnEarlyMeshChanged += OnLineMeshChanged;
		view.Grandstand.OnEarlyMeshChanged += OnGrandstandMeshChanged;
	}

	private void RemoveListeners()
	{
		model.GuestInteractionManager.OnGuestInteracted -= HandleGuestInteraction;
		model.RoundRunner.OnRoundStarted -= OnRoundStarted;
		model.RoundRunner.OnRoundEnded -= OnRoundEnded;
		model.OnBonusLevelReached -= HandleBonusLevelReached;
		model.IncomeBoostModifier.OnBoostActivated -= OnIncomeBoostActivated;
		model.IncomeBoostModifier.OnBoostExpired -= OnIncomeBoostExpired;

		epicUpgrades.OnUpgradeBought -= HandleEpicUpgradeBought;
		view.OnMeshChanged -= OnMeshChanged;
		view.LineView.OnEarlyMeshChanged -= OnLineMeshChanged;
		view.Grandstand.OnEarlyMeshChanged -= OnGrandstandMeshChanged;
	}

	private void HandleBonusLevelReached()
	{
		// Bonus events at income level 1 or below are ignored, so no milestone animation plays for
		// them.
		if (model.IncomeLevel <= 1)
			return;

		view.PlayMilestoneAnimation();
	}

	private void HandleGuestInteraction(IGuestInteractable a, GuestInteractionResult result)
	{
		if (result != GuestInteractionResult.Success)
			return;

		view.PlayCurrencyParticles();
		audioModel.PlayGuestSoftCurrency(view.AudioSource);
	}

	private void OnMeshChanged()
	{
		// A rebuilt mesh loses its particle state, so the fireworks are re-applied from whether a
		// round is running.
		if (model.RoundRunner.IsRunning)
			OnRoundStarted(model.RoundRunner);
		else
			OnRoundEnded(model.RoundRunner);

		letteringController.SetViews(view.LetteringViews);
	}

	/// <summary>
	/// The unused float parameter defaults to zero, so OnMeshChanged can call this with only the
	/// runner.
	/// </summary>
	private void OnRoundStarted(IRoundRunner runner, float a = 0f)
	{
		// Fireworks show only during rounds with an active modifier.
		if (model.RoundRunner.IsModifierActive)
			view.EnableFireworksParticles(true);
	}

	private void OnRoundEnded(IRoundRunner runner)
	{
		view.EnableFireworksParticles(false);
	}

	private void OnIncomeBoostActivated(TimedBoostActivation boost)
	{
		if (boost.BoostType == TimedBoostType.Workstation)
		{
			view.EnableConfettiParticles(true);
		}
	}

	private void OnIncomeBoostExpired(TimedBoostActivation boost)
	{
		if (boost.BoostType == TimedBoostType.Workstation)
		{
			view.EnableConfettiParticles(false);
		}
	}

	public override void Dispose()
	{
		lineEvolutionManager.Dispose();
		grandstandEvolutionManager?.Dispose();
		queueController?.Dispose();

		evolutionManager.Dispose();

		base.Dispose();

		RemoveListeners();
	}
}
