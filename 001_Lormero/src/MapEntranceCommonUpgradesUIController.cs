/*
 * Drives the entrance's common upgrades tab. It shows income, guests per minute and round time
 * together with their next-level gains and costs, and it buys queue and round-time upgrades when
 * the view's buttons are clicked. SetView must come first, because it stores the view and attaches
 * the button listeners. Enable refreshes the whole view and starts listening to model, epic
 * upgrade and wallet changes. Disable removes those model listeners, while the button listeners
 * stay until Dispose. Button interactability follows the soft currency balance compared with each
 * upgrade's cost.
 */
using System;
using Lormero;

public class MapEntranceCommonUpgradesUIController : IDisposable, IEntranceTabUIController
{
    public EntranceTabId Id => EntranceTabId.CommonUpgrades;

    private readonly LocalizedText nextRoundTimeValueText = new LocalizedText("Main/entrance_ui_improve_upgrade_description");
    private readonly LocalizedText nextQueueValueText = new LocalizedText("Main/entrance_ui_queues_upgrade_description");
    private readonly LocalizedText maxText = new LocalizedText("Generic/generic_max");
    private readonly ISoftCurrencyWalletModel wallet;
    private readonly IMapEntranceModel model;
    private readonly IEpicUpgradeManagerModel epicUpgradeModel;
    private readonly IGuestGeneratorModel guestGenerator;
    private readonly ISoundEffectsModel sfxModel;
    private readonly ButtonClickFeedback buttonClickFeedback;
    /// <summary>
    /// Null until SetView. Enable and the data setters use it without a null check; only
    /// RemoveViewListeners checks.
    /// </summary>
    private MapEntranceCommonUpgradeUIView view;

    public MapEntranceCommonUpgradesUIController(IMapEntranceModel model, IEpicUpgradeManagerModel epicUpgradeModel, IGuestGeneratorModel guestGenerator, ISoftCurrencyWalletModel wallet, ISoundEffectsModel audioModel, ButtonClickFeedback buttonClickFeedback)
    {
        this.model = model;
        this.epicUpgradeModel = epicUpgradeModel;
        this.guestGenerator = guestGenerator;
        this.wallet = wallet;
        sfxModel = audioModel;
        this.buttonClickFeedback = buttonClickFeedback;
    }

    public void SetView(MapEntranceCommonUpgradeUIView view)
    {
        this.view = view;
        AddViewListeners();
    }

    public void Enable(WorkstationId workstationId)
    {
        // The view is filled before listeners are added, so it is already current when it opens.
        SyncView();
        AddListeners();
        view.Open();
    }

    public void Disable()
    {
        RemoveListeners();
    }

    private void AddViewListeners()
    {
        view.OnUpgradeQueueClick += UpgradeQueue;
        view.OnUpgradeRoundTimeClick += UpgradeRoundTime;
    }

    private void RemoveViewListeners()
    {
        if (view != null)
        {
            view.OnUpgradeQueueClick -= UpgradeQueue;
            view.OnUpgradeRoundTimeClick -= UpgradeRoundTime;
        }
    }

    private void AddListeners()
    {
        model.OnQueueUpgrade += SetQueueData;
        model.OnRoundTimeUpgrade += SetRoundTimeData;
        epicUpgradeModel.OnUpgradeBought += HandleEpicUpgradeBought;
        wallet.OnChange += EvaluateUpgradeButtonsInteractability;
    }

    private void HandleEpicUpgradeBought(int id)
    {
        // Only epic upgrades bound to the entrance workstation refresh this tab.
        if (epicUpgradeModel.GetUpgrade(id).WorkstationId != WorkstationId.Entrance)
        {
            return;
        }

        SyncView();
        view.PlayHappyParticles();
    }

    private void RemoveListeners()
    {
        model.OnQueueUpgrade -= SetQueueData;
        model.OnRoundTimeUpgrade -= SetRoundTimeData;
        epicUpgradeModel.OnUpgradeBought -= HandleEpicUpgradeBought;
        wallet.OnChange -= EvaluateUpgradeButtonsInteractability;
    }

    private void SyncView()
    {
        SetIncomeData();
        SetQueueData();
        SetRoundTimeData();
        EvaluateUpgradeButtonsInteractability(wallet.Current);
    }

    private void SetIncomeData()
    {
        view.SetIncome(model.CurrentIncome);
    }

    private void SetRoundTimeData()
    {
        float timeDifference = model.NextRoundTime - model.CurrentRoundTime;
        // The change as a percentage of the current time: current 20 and next 18 give -2, so 100 *
        // -2 / 20 = -10, shown as -10.0.
        float timeDifferencePercentage = 100f * timeDifference / model.CurrentRoundTime;

        // At max level the max label replaces the next-level text, and the last argument tells the
        // view the upgrade is maxed.
        view.SetRoundTime(model.CurrentRoundTime, model.IsMaxRoundTimeLevel ? maxText : nextRoundTimeValueText.Format(timeDifferencePercentage.ToString("0.0")),
            new CurrencyInfo(model.RoundTimeUpgradeCost, CurrencyType.Soft, model.MapId),
            model.IsMaxRoundTimeLevel);
        
        EvaluateUpgradeButtonsInteractability(wallet.Current);
        view.SetBonusProgress(model.RoundTimeLevel, model.MaxRoundTimeLevel);
    }

    private void SetQueueData()
    {
        float earnedPerMinute = guestGenerator.GuestRatePerMinute;
        // The queue text shows the absolute gain in queue size rather than a percentage: going
        // from size 4 to 5 formats 1.
        float guestsIncrease = model.NextQueueSize - model.CurrentQueueSize;

        view.SetGuestsPerMinute(earnedPerMinute, model.IsMaxQueueLevel ? maxText : nextQueueValueText.Format(guestsIncrease), 
            new CurrencyInfo(model.QueueUpgradeCost, CurrencyType.Soft, model.MapId),
            model.IsMaxQueueLevel);
        
        EvaluateUpgradeButtonsInteractability(wallet.Current);
    }

    private void UpgradeRoundTime()
    {
        // Clicks at or above max level return early, so no purchase is attempted.
        if (model.RoundTimeLevel >= model.MaxRoundTimeLevel)
        {
            return;
        }

        model.UpgradeRoundTime();
        view.PlayHappyParticles();

        // Click feedback plays only if the level after upgrading is still below max - 1 and the
        // sound call returns true. With max 5, reaching level 3 plays it; reaching level 4 does
        // not.
        if (model.RoundTimeLevel < model.MaxRoundTimeLevel - 1 && sfxModel.PlayUpgradeButtonClick())
        {
            buttonClickFeedback.PlayButtonClickCoroutine(view.UpgradeRoundTimeButton.Button, ButtonFeedbackOptions.Visual);
        }
    }

    private void UpgradeQueue()
    {
        if (model.QueueLevel >= model.MaxQueueLevel)
        {
            return;
        }

        model.UpgradeQueue();
        view.PlayHappyParticles();

        if (model.QueueLevel < model.MaxQueueLevel - 1 && sfxModel.PlayUpgradeButtonClick())
        {
            buttonClickFeedback.PlayButtonClickCoroutine(view.UpgradeQueueButton.Button, ButtonFeedbackOptions.Visual);
        }
    }

    /// <summary>
    /// The balance comes from wallet.OnChange or from wallet.Current. Each button is enabled when
    /// the balance is at least that upgrade's cost, whatever the upgrade's level.
    /// </summary>
    private void EvaluateUpgradeButtonsInteractability(Number current)
    {
        view.SetQueueUpgradeButtonInteractable(current >= model.QueueUpgradeCost);
        view.SetRoundTimeUpgradeButtonInteractable(current >= model.RoundTimeUpgradeCost);
    }

    public void Dispose()
    {
        RemoveViewListeners();
        RemoveListeners();
    }
}
