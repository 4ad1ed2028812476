/*
 * Shows one build-tab card in one of three states: locked with a price, available with a price, or
 * built. Each state sets the icon, the description and whether the price button or the built
 * marker is visible. A click on the build button is reported with the entity's id. Setup must run
 * before any state call or click, because both read VisualEntity.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stadium in the build tab, shown locked, available with its build price, or built.
/// </summary>
public class AttractionUnlockableElementUI : MonoBehaviour, IInteractable, ILockable
{
    [SerializeField] private Image icon;
    [SerializeField] private Image iconBackground;
    [SerializeField] private TextMeshProUGUI title;
    [SerializeField] private TextMeshProUGUI description;
    [SerializeField] private CurrencyButtonUI buildButton;
    [SerializeField] private GameObject builtIndicator;

    private bool locked;

    public event Action<WorkstationId> OnClick;

    public UnlockableEntityVisualData VisualEntity { get; private set; }

    /// <summary>
    /// Locking also turns off interaction, as on the upgrade buttons.
    /// </summary>
    public bool Locked
    {
        get => locked;
        set
        {
            locked = value;
            // locked is set first, so the Interactable setter below sees the new value. Unlocking
            // therefore sets the button interactable outright.
            Interactable = !value;
        }
    }

    public bool Interactable
    {
        // Reads true only when the card is unlocked and the button itself is interactable.
        get => !Locked && buildButton.Interactable;
        // While locked, setting this to true still leaves the button non-interactable.
        set => buildButton.Interactable = !Locked && value;
    }

    /// <summary>
    /// The click reports VisualEntity.Id, so a click before Setup would have no entity to read.
    /// </summary>
    private void Awake() => buildButton.OnDelayedClick.AddListener(() => OnClick?.Invoke(VisualEntity.Id));

    public void Setup(UnlockableEntityVisualData entity)
    {
        VisualEntity = entity;
        // The GameObject is renamed to the id, which makes each card identifiable in the
        // hierarchy.
        name = entity.Id.ToString();
        title.text = entity.EntityName;
        iconBackground.color = entity.EntityIconBackgroundColor;
    }

    public void SetLockedState(CurrencyInfo cost)
    {
        icon.sprite = VisualEntity.EntityLockedIcon;
        description.text = VisualEntity.EntityLockedDescription;
        // A locked card still shows its price but is never interactable.
        ShowPrice(cost, false);
    }

    public void SetAvailableState(CurrencyInfo cost, bool canSpend)
    {
        icon.sprite = VisualEntity.EntityIcon;
        description.text = VisualEntity.EntityDescription;
        ShowPrice(cost, canSpend);
    }

    public void SetBuiltState()
    {
        icon.sprite = VisualEntity.EntityIcon;
        description.text = VisualEntity.EntityDescription;
        // The built state hides the price button and shows the marker; ShowPrice switches both
        // back.
        buildButton.SetActive(false);
        builtIndicator.SetActive(true);
    }

    /// <summary>
    /// SetPrice comes before Setup, whose interactable setter reads the price.
    /// </summary>
    private void ShowPrice(CurrencyInfo cost, bool interactable)
    {
        builtIndicator.SetActive(false);
        buildButton.SetActive(true);
        buildButton.SetPrice(cost);
        // Interactability requires the card to be unlocked and the caller to allow it. For
        // example, an available card the player cannot afford gets false.
        buildButton.Setup(cost.EmojiName, !Locked && interactable);
    }
}
