/*
 * A controller pushes income, round time and guest rate, with their next-level texts and costs,
 * through the setters. The two upgrade buttons report clicks as OnUpgradeRoundTimeClick and
 * OnUpgradeQueueClick. The view keeps no game state, and the lock and interactable flags of the
 * buttons are also set from outside.
 */
using System;
using Lormero;
using Lormero.Formatters;
using UnityEngine;

/// <summary>
/// Entrance upgrades tab: round time and queue upgrades, with the entrance's income, guest rate and
/// progress to the last round time level.
/// </summary>
public class MapEntranceCommonUpgradeUIView : MonoBehaviour, ICoroutineRunner, IEntranceTabView
{
    [SerializeField] private AttractionStatsElementUI income;
    [SerializeField] private AttractionStatsElementUI roundTime;
    [SerializeField] private AttractionStatsElementUI guestsPerMinute;
    [SerializeField] private TextContinuousFillBarUI bonusProgress;
    [SerializeField] private AttractionUpgradeElementUI upgradeRoundTimeButton;
    [SerializeField] private AttractionUpgradeElementUI upgradeQueueButton;
    [SerializeField] private Transform happyParticlesPivot;

    public event Action OnUpgradeRoundTimeClick;
    public event Action OnUpgradeQueueClick;

    public EntranceTabId Id => EntranceTabId.CommonUpgrades;
    public AttractionUpgradeElementUI UpgradeRoundTimeButton => upgradeRoundTimeButton;
    public AttractionUpgradeElementUI UpgradeQueueButton => upgradeQueueButton;

    private void Awake()
    {
        // Listeners are added once in Awake, and the lambdas read the events at click time, so
        // handlers subscribed later still receive clicks.
        upgradeRoundTimeButton.AddListener(() => OnUpgradeRoundTimeClick?.Invoke());
        upgradeQueueButton.AddListener(() => OnUpgradeQueueClick?.Invoke());
    }

    public void Open() => this.SetActive(true);
    public void Close() => this.SetActive(false);

    public void PlayHappyParticles() => HappyParticlesViewFactory.Instance.PlayAndDisable(happyParticlesPivot, this);

    /// <summary>
    /// Income follows the Profit sprite tag and is formatted with the 0.00 pattern.
    /// </summary>
    public void SetIncome(Number value) => income.SetValue("<sprite name=Profit> " + value.ToNiceString(false, "0.00"));

    public void SetBonusProgress(int level, int maxLevel) => bonusProgress.UpdateSlider(level, maxLevel);

    public void SetRoundTime(float time, string nextRoundTimeText, CurrencyInfo upgradeCost, bool isMaxLevel)
    {
        // Round time follows the Clock sprite tag and is shown as a single seconds unit.
        roundTime.SetValue("<sprite name=Clock> " + TimeFormatter.FormatSingleUnit(time, TimeFormatterUnit.Seconds));
        SetUpgrade(upgradeRoundTimeButton, nextRoundTimeText, upgradeCost, isMaxLevel);
    }

    public void SetGuestsPerMinute(float guests, string nextQueueText, CurrencyInfo upgradeCost, bool isMaxLevel)
    {
        // The 0.# format keeps at most one decimal: 12.34 shows as 12.3 and 12.0 as 12.
        guestsPerMinute.SetValue("<sprite name=Queue> " + guests.ToString("0.#"));
        SetUpgrade(upgradeQueueButton, nextQueueText, upgradeCost, isMaxLevel);
    }

    public void SetRoundTimeUpgradeButtonLocked(bool locked) => upgradeRoundTimeButton.Locked = locked;
    public void SetQueueUpgradeButtonLocked(bool locked) => upgradeQueueButton.Locked = locked;
    public void SetRoundTimeUpgradeButtonInteractable(bool interactable) => upgradeRoundTimeButton.Interactable = interactable;
    public void SetQueueUpgradeButtonInteractable(bool interactable) => upgradeQueueButton.Interactable = interactable;

    /// <summary>
    /// Shared by both upgrade rows. At max level the button shows its max state instead of a cost,
    /// and the next-value text is set in either case.
    /// </summary>
    private static void SetUpgrade(AttractionUpgradeElementUI button, string nextValueText, CurrencyInfo upgradeCost, bool isMaxLevel)
    {
        if (isMaxLevel)
        {
            button.SetAsMaxLevel();
        }
        else
        {
            button.SetUpgradeCost(upgradeCost);
        }

        button.SetNextValueText(nextValueText);
    }
}
