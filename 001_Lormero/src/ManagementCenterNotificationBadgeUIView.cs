using System;
using UnityEngine;

/// <summary>
/// Badge shown while a new attraction can be built; its button opens the management centre.
/// </summary>
public class ManagementCenterNotificationBadgeUIView : MonoBehaviour, IInteractable
{
    [SerializeField] private ButtonBehaviourUI button;

    public event Action OnClick;

    public bool Interactable
    {
        get => button.Interactable;
        set => button.Interactable = value;
    }

    private void Awake() => button.OnDelayedClick.AddListener(() => OnClick?.Invoke());

    public void Enable() => this.SetActive(true);
    public void Disable() => this.SetActive(false);
}
