using System;
using UnityEngine;

/// <summary>
/// Badge shown while guests pile up at the entrance; its button opens the entrance upgrades.
/// </summary>
public class EntranceBottleneckBadgeUIView : MonoBehaviour
{
    [SerializeField] private ButtonBehaviourUI button;

    public event Action OnClick;

    private void Awake() => button.OnDelayedClick.AddListener(() => OnClick?.Invoke());

    public void Enable() => this.SetActive(true);
    public void Disable() => this.SetActive(false);
}
