/*
 * Serialized bottom-bar button that passes the delayed click of its ButtonBehaviourUI through
 * OnClick. It can also switch a notification marker on or off.
 */
using System;
using UnityEngine;

/// <summary>
/// Bottom-bar button with a notification mark.
/// </summary>
public abstract class BaseBottomBarButton : MonoBehaviour, IInteractable
{
    [SerializeField] private ButtonBehaviourUI button;
    [SerializeField] private GameObject notification;

    public event Action OnClick;

    public bool Interactable
    {
        get => button.Interactable;
        set => button.Interactable = value;
    }

    protected virtual void Awake()
    {
        // The listener is added in Awake, so subclasses that override Awake must call the base
        // method.
        button.OnDelayedClick.AddListener(RaiseOnClick);
    }

    public virtual void SetNotificationActive(bool active)
    {
        notification.SetActive(active);
    }

    private void RaiseOnClick() => OnClick?.Invoke();
}
