/// <summary>
/// Binds one attraction model to its upgrade panel, showing income, capacity and queue values and
/// costs. It turns panel clicks into model upgrades and keeps the three upgrade buttons enabled
/// only while the wallet can afford them. Setup chooses the model, wallet and view, and Enable then
/// syncs the panel and starts listening. Model upgrade events, wallet changes and epic upgrades for
/// this attraction each refresh the affected rows. An epic-upgrade sub-controller is created once
/// and is rebound to the given epic view on every Setup.
/// </summary>
public class MapAttractionCommonUpgradesUIController : System.IDisposable
{
	private readonly ISoundEffectsModel sfxModel;
	private readonly ButtonClickFeedback buttonClickFeedback;
	private readonly IEpicUpgradeManagerModel epicUpgradeModel;
	private readonly EpicUpgradeUIController epicUpgradesController;

	private ISoftCurrencyWalletModel wallet;
	private MapAttractionCommonUpgradesUIView view;
	private IMapAttractionModel model;
	private ISoundEffectsModel audioModel;
	private HardCurrencyParticles hardCurrencyParticles;

	private readonly LocalizedText nextIncomeValueText = new LocalizedText("Main/stadium_ui_earnings_upgrade_description");
	private readonly LocalizedText nextQueueValueText = new LocalizedText("Main/stadium_ui_queue_upgrade_description");
	private readonly LocalizedText nextCapacityValueText = new LocalizedText("Main/stadium_ui_seats_upgrade_description");
	private readonly LocalizedText maxText = new LocalizedText("Generic/generic_max");

	public MapAttractionCommonUpgradesUIController(IEpicUpgradeManagerModel epicUpgradeModel, ISoundEffectsModel sfxModel,
		ButtonClickFeedback buttonClickFeedback)
	{
		this.sfxModel = sfxModel;
		this.buttonClickFeedback = buttonClickFeedback;
		this.epicUpgradeModel = epicUpgradeModel;
		epicUpgradesController = EpicUpgradeControllerFactory.CreateUI(epicUpgradeModel, sfxModel);
	}

	public void Setup(IMapAttractionModel model, ISoftCurrencyWalletModel wallet, MapAttractionCommonUpgradesUIView view,
		EpicUpgradeUIView epicUpgradeView, ISoundEffectsModel audioModel, HardCurrencyParticles hardCurrencyParticles)
	{
		// Listeners are removed while the fields still hold the previous model, wallet and view;
		// removing them after reassignment would leave the old subscriptions alive.
		RemoveListeners();

		this.model = model;
		this.wallet = wallet;
		this.view = view;
		this.audioModel = audioModel;
		this.hardCurrencyParticles = hardCurrencyParticles;

		epicUpgradesController.SetView(epicUpgradeView);
	}

	public void Enable()
	{
		// Enable requires a prior Setup; model and wallet are null before it.
		SyncView();
		epicUpgradesController.Enable(model.Id);
		AddListeners();
	}

	public void Disable()
	{
		RemoveListeners();
		epicUpgradesController.Disable();
	}

	public void SyncView()
	{
		SetIncomeData();
		SetCapacityData();
		SetQueueData();
		EvaluateUpgradeButtonsInteractability(wallet.Current);
	}

	private void AddListeners()
	{
		model.OnIncomeUpgrade += SetIncomeData;
		model.OnQueueUpgrade += SetQueueData;
		model.OnCapacityUpgrade += SetCapacityData;
		model.OnBonusLevelReached += HandleBonusLevelReached;

		epicUpgradeModel.OnUpgradeBought += HandleEpicUpgradeBought;
		wallet.OnChange += EvaluateUpgradeButtonsInteractability;

		view.OnUpgradeIncomeClick += HandleUpgradeIncome;
		view.OnUpgradeCapacityClick += UpgradeAttractionCapacity;
		view.OnUpgradeQueueClick += UpgradeAttractionQueue;
	}

	private void RemoveListeners()
	{
		if (model != null)
		{
			model.OnIncomeUpgrade -= SetIncomeData;
			model.OnQueueUpgrade -= SetQueueData;
			model.OnCapacityUpgrade -= SetCapacityData;
			model.OnBonusLevelReached -= HandleBonusLevelReached;
		}

		if (epicUpgradeModel != null)
		{
			epicUpgradeModel.OnUpgradeBought -= HandleEpicUpgradeBought;
		}

		if (wallet != null)
		{
			wallet.OnChange -= EvaluateUpgradeButtonsInteractability;
		}

		if (view != null)
		{
			view.OnUpgradeIncomeClick -= HandleUpgradeIncome;
			view.OnUpgradeCapacityClick -= UpgradeAttractionCapacity;
			view.OnUpgradeQueueClick -= UpgradeAttractionQueue;
		}
	}

	private void HandleEpicUpgradeBought(int id)
	{
		// The epic upgrade event is global, so purchases for other workstations are ignored.
		if (epicUpgradeModel.GetUpgrade(id).WorkstationId != model.Id)
			return;

		SyncView();
		view.PlayHappyParticles();
	}

	private void SetIncomeData()
	{
		bool isMax = model.IsMaxIncomeLevel;
		// Shows the gain rather than the target, e.g. current 12.5 and next 15 gives 2.50 in the
		// description.
		Lormero.Number difference = model.NextIncome - model.CurrentIncome;

		view.SetIncomeData(model.CurrentIncome,
			isMax ? (string)maxText : nextIncomeValueText.Format(difference.ToNiceString(false, "0.00")),
			new CurrencyInfo(model.IncomeUpgradeCost, CurrencyType.Soft, model.MapId), isMax);
		view.SetRoundTime(model.RoundDuration);

		LevelBonusInterval bonusInterval = model.BonusLevelInterval;
		// Converts the bonus multiplier to a percentage, e.g. NextLevelBonus 1.25 gives (1.25 - 1)
		// * 100 = 25.
		view.SetBonusProgress((model.NextLevelBonus - 1f) * 100f, bonusInterval.CurrentBonusLevel, model.IncomeLevel,
			bonusInterval.NextBonusLevel, model.BonusLevelHardCurrencyReward, CurrencyInfo.GetEmoji(model.MapId, CurrencyType.Soft));

		// An upgrade changes its cost, so button affordability is re-checked after each row
		// refresh.
		EvaluateUpgradeButtonsInteractability(wallet.Current);
	}

	private void SetCapacityData()
	{
		bool isMax = model.IsMaxCapacityLevel;
		float difference = model.NextCapacity - model.CurrentCapacity;

		view.SetCapacityData(model.CurrentCapacity,
			isMax ? (string)maxText : nextCapacityValueText.Format(difference),
			new CurrencyInfo(model.CapacityUpgradeCost, CurrencyType.Soft, model.MapId), isMax);

		EvaluateUpgradeButtonsInteractability(wallet.Current);
	}

	private void SetQueueData()
	{
		bool isMax = model.IsMaxQueueLevel;
		int difference = model.NextQueueSize - model.CurrentQueueSize;

		view.SetQueueData(model.CurrentQueueSize,
			isMax ? (string)maxText : nextQueueValueText.Format(difference),
			new CurrencyInfo(model.QueueUpgradeCost, CurrencyType.Soft, model.MapId), isMax);

		EvaluateUpgradeButtonsInteractability(wallet.Current);
	}

	private void HandleUpgradeIncome()
	{
		// Income upgrades are only allowed on built attractions; the other two click handlers have
		// no such check.
		if (model.IsEntityBuilt)
			UpgradeAttractionIncome();
	}

	private void UpgradeAttractionIncome()
	{
		if (model.IncomeLevel >= model.MaxIncomeLevel)
			return;

		model.UpgradeIncome();

		// Click feedback plays only when the new level is at least two below max. For example,
		// with max 10, reaching level 9 skips it, because 9 < 9 is false.
		if (model.IncomeLevel < model.MaxIncomeLevel - 1 && audioModel.PlayUpgradeButtonClick())
			buttonClickFeedback.PlayButtonClickCoroutine(view.UpgradeIncomeButton.Button, ButtonFeedbackOptions.Visual);
	}

	private void UpgradeAttractionCapacity()
	{
		if (model.CapacityLevel >= model.MaxCapacityLevel)
			return;

		model.UpgradeCapacity();
		view.PlayHappyParticles();

		if (model.CapacityLevel < model.MaxCapacityLevel - 1 && audioModel.PlayUpgradeButtonClick())
			buttonClickFeedback.PlayButtonClickCoroutine(view.UpgradeCapacityButton.Button, ButtonFeedbackOptions.Visual);
	}

	private void UpgradeAttractionQueue()
	{
		if (model.QueueLevel >= model.MaxQueueLevel)
			return;

		model.UpgradeQueue();
		view.PlayHappyParticles();

		if (model.QueueLevel < model.MaxQueueLevel - 1 && audioModel.PlayUpgradeButtonClick())
			buttonClickFeedback.PlayButtonClickCoroutine(view.UpgradeQueueButton.Button, ButtonFeedbackOptions.Visual);
	}

	private void EvaluateUpgradeButtonsInteractability(Lormero.Number current)
	{
		// A button becomes interactable when the balance is at least the cost, so a balance of 100
		// against a cost of 100 enables it.
		view.SetIncomeUpgradeButtonInteractable(current >= model.IncomeUpgradeCost);
		view.SetCapacityUpgradeButtonInteractable(current >= model.CapacityUpgradeCost);
		view.SetQueueUpgradeButtonInteractable(current >= model.QueueUpgradeCost);
	}

	private void HandleBonusLevelReached()
	{
		// The hard-currency reward particles are spawned at the panel's pivot, so they appear over
		// the UI.
		hardCurrencyParticles.CreateAndPlay(model.BonusLevelHardCurrencyReward, view.HardCurrencyParticlesPivot.position);
		sfxModel.PlayLevelBonus();
		view.PlayHappyParticles();
	}

	public void Dispose()
	{
		// The epic sub-controller is disposed first, then this controller's own subscriptions are
		// released.
		epicUpgradesController.Dispose();
		RemoveListeners();
	}
}
