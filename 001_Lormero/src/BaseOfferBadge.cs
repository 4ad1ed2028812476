using System;
using UnityEngine;

/// <summary>
/// Offer badge in a badge container; a higher priority puts it ahead of the others.
/// </summary>
public abstract class BaseOfferBadge : MonoBehaviour, ICoroutineRunner
{
    [SerializeField] private ButtonBehaviourUI button;

    public abstract OfferBadgeId Id { get; }

    public event Action OnClick;

    private void Awake()
    {
        button.OnDelayedClick.AddListener(RaiseOnClick);
    }

    /// <summary>
    /// The lower badge container starts hidden, so showing a badge shows its container too.
    /// </summary>
    public void Show()
    {
        transform.parent.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Priorities are applied in ascending order, so the badge set last, the highest, ends first.
    /// </summary>
    public void SetBadgePriority(int priority)
    {
        transform.SetAsFirstSibling();
    }

    private void RaiseOnClick() => OnClick?.Invoke();
}
