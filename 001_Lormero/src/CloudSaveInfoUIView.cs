/*
 * Fills one save summary (date, currency, unlocked cities, stadium count) and turns a delayed
 * click of its button into OnClick.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>
/// One side (cloud or local) of the cloud save conflict popup; clicking it picks that save.
/// </summary>
public class CloudSaveInfoUIView : MonoBehaviour
{
    [SerializeField] private ButtonBehaviourUI button;
    [SerializeField] private TextMeshProUGUI dateText;
    [SerializeField] private TextMeshProUGUI currencyText;
    [SerializeField] private TextMeshProUGUI unlockedCityCountText;
    [SerializeField] private TextMeshProUGUI totalAttractionsCountText;

    public event Action OnClick;

    private void Awake() => button.OnDelayedClick.AddListener(() => OnClick?.Invoke());

    /// <summary>
    /// The "g" format gives the short date and short time in the current culture.
    /// </summary>
    public void SetDate(DateTime date) => dateText.text = date.ToString("g");

    public void SetCurrency(CurrencyInfo currency) => currencyText.text = currency.ToEmojiString();

    public void SetUnlockedCityCount(int count) => unlockedCityCountText.text = count.ToString();

    public void SetTotalAttractionsCount(int count) => totalAttractionsCountText.text = count.ToString();
}
