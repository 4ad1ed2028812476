/*
 * Drives one upgrade row. The row holds a currency button with its price and a next-value label.
 * At max level a completion icon replaces the button. Both single clicks and held repeats reach
 * the callbacks added through AddListener.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AttractionUpgradeElementUI : MonoBehaviour, IInteractable, ILockable
{
    [SerializeField] private Image upgradeCompleteIcon;

    [SerializeField] private TextMeshProUGUI nextValueText;
    [SerializeField] private TextMeshProUGUI cost;

    [SerializeField] private CurrencyButtonUI button;
    [SerializeField] private ButtonClickRepeater clickRepeater;

    private bool locked;

    /// <summary>
    /// Locking overrides interactability. Setting Locked true forces the button off. Setting Locked
    /// false then sets Interactable to true, which re-enables the button even if it was disabled
    /// before the lock.
    /// </summary>
    public bool Locked
    {
        get => locked;
        set
        {
            locked = value;
            Interactable = !value;
        }
    }

    public bool Interactable
    {
        get => !Locked && Button.Interactable;
        // Setting true while locked still leaves the button disabled, because the lock flag is
        // checked first.
        set => Button.Interactable = !Locked && value;
    }

    public CurrencyButtonUI Button => button;

    public void AddListener(Action callback)
    {
        clickRepeater.OnClick += callback;
        clickRepeater.OnRepeatClick += callback;
    }

    public void SetAsMaxLevel()
    {
        Button.SetActive(false);
        upgradeCompleteIcon.SetActive(true);
    }

    public void SetNextValueText(string nextValue)
    {
        nextValueText.text = nextValue;
    }

    public void SetUpgradeCost(CurrencyInfo upgradeCost)
    {
        // Setting a price also leaves the max-level display: the button is shown again and the
        // completion icon is hidden.
        Button.SetPrice(upgradeCost);
        Button.Setup(upgradeCost.EmojiName, true);
        Button.SetActive(true);
        upgradeCompleteIcon.SetActive(false);
        
        cost.text = upgradeCost.ToEmojiString();
    }
}
