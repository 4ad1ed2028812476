/*
 * Base for upgrade rows. Setup stores the id and fills in the title and price, and Awake wires the
 * accept button's delayed click to raise OnAcceptClick with that id. SetCompleteIconActive shows a
 * completion icon and hides the accept button.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public abstract class PermanentUpgradeUIElement : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI titleText;
    [SerializeField] private TextMeshProUGUI priceText;
    [SerializeField] private Image completeIcon;
    [SerializeField] private ButtonBehaviourUI acceptButton;

    public event Action<string> OnAcceptClick;

    public string Id { get; private set; }

    void Awake()
    {
        acceptButton.OnDelayedClick.AddListener(RaiseOnAcceptClick);
    }

    public void Setup(
        string id,
        string title,
        string price)
    {
        Id = id;
        titleText.text = title;
        priceText.text = price;
    }

    public void SetCompleteIconActive(bool active)
    {
        completeIcon.SetActive(active);
        acceptButton.SetActive(!active);
    }

    /// <summary>
    /// Id is whatever the last Setup call stored.
    /// </summary>
    private void RaiseOnAcceptClick()
    {
        OnAcceptClick(Id);
    }
}
