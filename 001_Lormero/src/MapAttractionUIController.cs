/*
 * Opens the attraction panel when a built attraction is interacted with, and closes it with camera
 * restore. The panel's view is lazy: its setup runs in the constructor only if the view already
 * exists, and otherwise on the first Enable. Selection changes coming from the common-upgrades tab
 * update the remembered attraction and the panel colour. Tab switches disable the previous tab
 * controller before enabling the chosen one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class MapAttractionUIController : INonStackableUI, System.IDisposable
{
	public event System.Action<INonStackableUI> OnOpen;

	private IAttractionTabUIController activeController;

	private readonly MapAttractionCommonUpgradesCollectionUIController commonUpgradesTab;
	private readonly Lazy<MapAttractionUIView> view;
	private readonly ISoundEffectsModel audioModel;
	private readonly IReadOnlyList<IMapAttractionModel> attractionModels;
	private readonly UICameraMovement camera;
	private readonly IMapSettings mapSettings;
	/// <summary>
	/// Id of the attraction the panel shows; set by world interaction and by selection changes
	/// inside the tab.
	/// </summary>
	private WorkstationId interactedAttraction;

	public MapAttractionUIController(IEpicUpgradeManagerModel epicUpgradeModel, IReadOnlyList<IMapAttractionModel> attractionModels,
		IWalletsProvider wallet, Lazy<MapAttractionUIView> view, ISoundEffectsModel audioModel, ButtonClickFeedback buttonClickFeedback,
		CameraDrag camera, HardCurrencyParticles particles, IMapSettings mapSettings)



	{
		this.attractionModels = attractionModels;
		this.view = view;
		this.audioModel = audioModel;
		this.camera = new UICameraMovement(camera);
		this.mapSettings = mapSettings;

		commonUpgradesTab = new MapAttractionCommonUpgradesCollectionUIController(epicUpgradeModel, attractionModels,
			wallet.GetActiveSoftCurrencyWallet(), audioModel, buttonClickFeedback, camera, particles, mapSettings);

		commonUpgradesTab.OnAttractionChanged += HandleAttractionChanged;

		// If the lazy view was already created elsewhere, it is set up now; otherwise the first
		// Enable does it.
		if (view.IsValueCreated)
			SetupView();

		foreach (var m in attractionModels)
			m.OnInteraction += HandleInteraction;
	}

	public void Enable()
	{
		InitializeView();

		// Opening the tab may switch the attraction, which raises OnAttractionChanged and updates
		// interactedAttraction before the camera focuses on it.
		HandleTabChanged(AttractionTabId.CommonUpgrades);

		camera.FocusCamera(interactedAttraction.ToInterestPoint());
		audioModel.PlayEntityUI();

		OnOpen?.Invoke(this);
	}

	public void Disable()
	{
		activeController?.Disable();

		audioModel.PlayEntityUI();
		// Undoes the camera focus made in Enable; this also runs when the view raises OnClose.
		camera.RestoreLastPosition();
	}

	void INonStackableUI.Close()
	{
		// Checking IsValueCreated avoids creating the view just to close it.
		if (view.IsValueCreated)
		{
			view.Value.Close();
		}
	}

	private void HandleAttractionChanged(WorkstationId id)
	{
		interactedAttraction = id;
		view.Value.SetColor(id);
	}

	private void HandleInteraction(WorkstationId id)
	{
		// Interactions with unbuilt attractions are ignored; First throws for an unknown id.
		if (!attractionModels.First(x => x.Id == id).IsEntityBuilt)
			return;

		interactedAttraction = id;
		Enable();
	}

	private void HandleTabChanged(AttractionTabId selectedTab)
	{
		activeController?.Disable();

		switch (selectedTab)
		{
			case AttractionTabId.CommonUpgrades:
				// Only the common-upgrades tab is handled; any other id leaves no active
				// controller but still opens the view on that tab.
				activeController = commonUpgradesTab;
				commonUpgradesTab.Enable(interactedAttraction);
				break;
		}

		view.Value.Open(selectedTab);
	}

	private void InitializeView()
	{
		if (view.IsValueCreated)
			return;

		SetupView();
	}

	private void SetupView()
	{
		view.Value.Initialize(mapSettings);
		commonUpgradesTab.SetView(view.Value.CommonUpgradesTabContents, view.Value.EpicUpgrades);

		AddViewListeners();
	}


	private void AddViewListeners()
	{
		view.Value.OnTabChanged += HandleTabChanged;
		view.Value.OnClose += Disable;
	}

	private void RemoveViewListeners()
	{
		// Guarded so that disposing never forces creation of the lazy view.
		if (view.IsValueCreated)
		{
			view.Value.OnTabChanged -= HandleTabChanged;
			view.Value.OnClose -= Disable;
		}
	}

	public void Dispose()
	{
		foreach (var m in attractionModels)
			m.OnInteraction -= HandleInteraction;

		commonUpgradesTab.Dispose();
		RemoveViewListeners();
	}
}
