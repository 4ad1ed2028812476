/*
 * Drives the common-upgrades tab for whichever built attraction is selected, reusing one inner
 * upgrades controller that is re-pointed at each newly chosen attraction. SetView must run before
 * Enable, because switching attraction reads the view's current-attraction panel and rebuilds its
 * selector. Enable(WorkstationId) subscribes to every model's built event and selects the
 * attraction. A selection, whether from Enable or from the view's own picker, flows through
 * ChangeCurrentAttraction. That method swaps the inner controller, refreshes the view, moves the
 * camera and raises OnAttractionChanged.
 */
using System.Collections.Generic;
using System.Linq;

public class MapAttractionCommonUpgradesCollectionUIController : System.IDisposable, IAttractionTabUIController
{
	/// <summary>
	/// Raised after every successful attraction switch with the newly selected id, even when it
	/// equals the previous one.
	/// </summary>
	public event System.Action<WorkstationId> OnAttractionChanged;
	public AttractionTabId Id => AttractionTabId.CommonUpgrades;

	/// <summary>
	/// Reused buffer of built attraction ids handed to the view; it is cleared and refilled rather
	/// than reallocated on each refresh.
	/// </summary>
	private readonly List<WorkstationId> builtAttractions = new List<WorkstationId>(5);
	/// <summary>
	/// Single inner controller shared by all attractions; Setup rebinds it to the selected model
	/// each time the selection changes.
	/// </summary>
	private readonly MapAttractionCommonUpgradesUIController currentController;

	private readonly IEpicUpgradeManagerModel epicUpgradeModel;
	private readonly ISoundEffectsModel audioModel;
	private readonly ISoftCurrencyWalletModel wallet;
	private readonly IReadOnlyList<IMapAttractionModel> attractionModels;
	private readonly UICameraMovement camera;
	private readonly HardCurrencyParticles particles;
	private readonly IMapSettings mapSettings;

	private MapAttractionCommonUpgradesCollectionUIView view;
	private EpicUpgradeUIView epicUpgradeView;
	/// <summary>
	/// Null until the first selection; compared against the next selection so the camera only moves
	/// when the attraction actually changes.
	/// </summary>
	private WorkstationId? currentWorkstation;

	public MapAttractionCommonUpgradesCollectionUIController(IEpicUpgradeManagerModel epicUpgradeModel,
		IReadOnlyList<IMapAttractionModel> attractionModels, ISoftCurrencyWalletModel wallet, ISoundEffectsModel audioModel,
		ButtonClickFeedback buttonClickFeedback, CameraDrag camera, HardCurrencyParticles particles, IMapSettings mapSettings)
	{
		currentController = new MapAttractionCommonUpgradesUIController(epicUpgradeModel, audioModel, buttonClickFeedback);
		this.epicUpgradeModel = epicUpgradeModel;
		this.audioModel = audioModel;
		this.wallet = wallet;
		this.attractionModels = attractionModels;
		this.camera = new UICameraMovement(camera);
		this.particles = particles;
		this.mapSettings = mapSettings;
	}

	public void Enable()
	{
		// The tab cannot open without knowing which attraction to show, so the parameterless
		// interface method is rejected outright.
		throw new System.NotSupportedException("Use Enable with parameters.");
	}

	public void Disable()
	{
		currentController.Disable();
		RemoveListeners();
	}

	public void SetView(MapAttractionCommonUpgradesCollectionUIView view, EpicUpgradeUIView epicUpgradeView)
	{
		this.view = view;
		this.epicUpgradeView = epicUpgradeView;
		AddViewListeners();
	}

	public void Enable(WorkstationId currentAttraction)
	{
		// Unbuilt attractions open nothing and attach no listeners; First throws if no model has
		// this id.
		if (!attractionModels.First(x => x.Id == currentAttraction).IsEntityBuilt)
			return;

		AddListeners();

		ChangeCurrentAttraction(currentAttraction);

		view.Open();
	}

	private void AddListeners()
	{
		foreach (var model in attractionModels)
		{
			model.OnAttractionBuilt += UpdateSelectableAttractions;
		}
	}

	private void RemoveListeners()
	{
		foreach (var model in attractionModels)
		{
			model.OnAttractionBuilt -= UpdateSelectableAttractions;
		}
	}

	private void SyncView(WorkstationId currentAttraction)
	{
		UpdateSelectableAttractions();

		view.SetAttraction(currentAttraction);
	}

	private void AddViewListeners()
	{
		view.OnAttractionChanged += ChangeCurrentAttraction;
	}

	private void RemoveViewListeners()
	{
		if (view != null)
		{
			view.OnAttractionChanged -= ChangeCurrentAttraction;
		}
	}

	private void UpdateSelectableAttractions()
	{
		builtAttractions.Clear();
		// Only built attractions are offered in the selector, so building one while the tab is
		// open (via OnAttractionBuilt) adds it immediately.
		builtAttractions.AddRange(attractionModels.Where(x => x.IsEntityBuilt).Select(x => x.Id));

		view.Initialize(builtAttractions, mapSettings);
	}

	private void ChangeCurrentAttraction(WorkstationId currentAttraction)
	{
		// The old binding is disabled before Setup so listeners on the previous model, wallet and
		// view are detached first.
		currentController.Disable();
		currentController.Setup(attractionModels.First(x => x.Id == currentAttraction), wallet, view.CurrentAttractionView,
			epicUpgradeView, audioModel, particles);
		currentController.Enable();

		SyncView(currentAttraction);

		if (currentWorkstation != currentAttraction)
			camera.FocusCamera(currentAttraction.ToInterestPoint());

		currentWorkstation = currentAttraction;

		// The cast is safe here because currentWorkstation was assigned on the previous line.
		OnAttractionChanged?.Invoke((WorkstationId)currentWorkstation);
	}

	public void Dispose()
	{
		currentController.Dispose();
		RemoveViewListeners();
		RemoveListeners();
	}
}
