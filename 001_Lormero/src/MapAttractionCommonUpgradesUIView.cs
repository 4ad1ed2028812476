/*
 * Per-attraction upgrade panel with three upgrade rows (income, capacity and queue), the stats
 * block and particle pivots. Each Set...Data method shows the current value in the stats block. It
 * then shows either the row's price or its max-level state, and always the next-value text. Button
 * clicks, including held repeats, are re-raised as one event per upgrade type, so a presenter
 * subscribes to these events rather than to the buttons. The lock and interactable setters forward
 * to the rows, where a lock overrides interactability.
 */
using System;
using Lormero;
using TMPro;
using UnityEngine;

public class MapAttractionCommonUpgradesUIView : MonoBehaviour, ICoroutineRunner
{
    public event Action OnUpgradeIncomeClick;
    public event Action OnUpgradeQueueClick;
    public event Action OnUpgradeCapacityClick;

    public AttractionUpgradeElementUI UpgradeIncomeButton => upgradeIncomeButton;
    public AttractionUpgradeElementUI UpgradeCapacityButton => upgradeCapacityButton;
    public AttractionUpgradeElementUI UpgradeQueueButton => upgradeQueueButton;

    public RectTransform HardCurrencyParticlesPivot => hardCurrencyParticlesPivot;

    /// <summary>
    /// Set by the owning collection view during its Initialize. It must be assigned before
    /// PlayHappyParticles is called.
    /// </summary>
    public Transform HappyParticlesPivot { get; set; }

    [SerializeField] private AttractionStatsUI statsUI;
    [SerializeField] private AttractionUpgradeElementUI upgradeIncomeButton;
    [SerializeField] private AttractionUpgradeElementUI upgradeCapacityButton;
    [SerializeField] private AttractionUpgradeElementUI upgradeQueueButton;
    [SerializeField] private RectTransform hardCurrencyParticlesPivot;

    private void Awake()
    {
        // Listeners are attached once in Awake. AddListener only adds, so calling AddListeners
        // again would raise each event twice per click.
        AddListeners();
    }

    private void AddListeners()
    {
        upgradeIncomeButton.AddListener(RaiseUpgradeIncomeClick);
        upgradeQueueButton.AddListener(RaiseUpgradeQueueClick);
        upgradeCapacityButton.AddListener(RaiseUpgradeCapacityClick);
    }

    public void PlayHappyParticles()
    {
        // Particles play at the pivot supplied by the collection view. This component serves as
        // the runner for any coroutine the factory starts.
        HappyParticlesViewFactory.Instance.PlayAndDisable(HappyParticlesPivot, this);
    }

    public void SetBonusProgress(float nextBonus, int currentBonusLevel, int currentLevel, int nextBonusLevel, int hardCurrencyBonus, string currencyEmoji)
    {
        // Passed straight through the stats block to its progress panel.
        statsUI.SetBonusProgress(nextBonus, currentBonusLevel, currentLevel, nextBonusLevel, hardCurrencyBonus, currencyEmoji);
    }

    /// <summary>
    /// upgradeCost is not read when isMaxLevel is true.
    /// </summary>
    public void SetIncomeData(Number income, string nextIncomeText, CurrencyInfo upgradeCost, bool isMaxLevel)
    {
        statsUI.SetIncome(income);

        if (isMaxLevel)
        {
            upgradeIncomeButton.SetAsMaxLevel();
        }
        else
        {
            upgradeIncomeButton.SetUpgradeCost(upgradeCost);
        }

        // The next-value text is set in both branches, so callers must pass a fitting string even
        // at max level.
        upgradeIncomeButton.SetNextValueText(nextIncomeText);
    }

    /// <summary>
    /// Same pattern as income: stats first, then price or max-level state, then next value.
    /// </summary>
    public void SetCapacityData(int capacity, string nextCapacityText, CurrencyInfo upgradeCost, bool isMaxLevel)
    {
        statsUI.SetCapacity(capacity);

        if (isMaxLevel)
        {
            upgradeCapacityButton.SetAsMaxLevel();
        }
        else
        {
            upgradeCapacityButton.SetUpgradeCost(upgradeCost);
        }

        upgradeCapacityButton.SetNextValueText(nextCapacityText);
    }

    /// <summary>
    /// Same pattern as income, applied to the queue row.
    /// </summary>
    public void SetQueueData(int queueSize, string nextQueueSizeText, CurrencyInfo upgradeCost, bool isMaxLevel)
    {
        statsUI.SetQueueSize(queueSize);

        if (isMaxLevel)
        {
            upgradeQueueButton.SetAsMaxLevel();
        }
        else
        {
            upgradeQueueButton.SetUpgradeCost(upgradeCost);
        }

        upgradeQueueButton.SetNextValueText(nextQueueSizeText);
    }

    public void SetRoundTime(float time)
    {
        statsUI.SetRoundTime(time);
    }

    /// <summary>
    /// Locking a row disables it. Unlocking re-enables it even if it was set non-interactable
    /// earlier.
    /// </summary>
    public void SetIncomeUpgradeButtonLocked(bool locked) => upgradeIncomeButton.Locked = locked;
    public void SetCapacityUpgradeButtonLocked(bool locked) => upgradeCapacityButton.Locked = locked;
    public void SetQueueUpgradeButtonLocked(bool locked) => upgradeQueueButton.Locked = locked;
    /// <summary>
    /// False disables an unlocked row. True has no effect while the row is locked.
    /// </summary>
    public void SetIncomeUpgradeButtonInteractable(bool interactable) => upgradeIncomeButton.Interactable = interactable;
    public void SetCapacityUpgradeButtonInteractable(bool interactable) => upgradeCapacityButton.Interactable = interactable;
    public void SetQueueUpgradeButtonInteractable(bool interactable) => upgradeQueueButton.Interactable = interactable;
    
    /// <summary>
    /// Each raiser does nothing when no listener is attached.
    /// </summary>
    private void RaiseUpgradeIncomeClick() => OnUpgradeIncomeClick?.Invoke();
    private void RaiseUpgradeQueueClick() => OnUpgradeQueueClick?.Invoke();
    private void RaiseUpgradeCapacityClick() => OnUpgradeCapacityClick?.Invoke();
}
