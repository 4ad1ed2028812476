/*
 * Forwards its button's delayed click as OnClick. Hide deactivates the whole offer, and nothing
 * here shows it again.
 */
using System;
using UnityEngine;

/// <summary>
/// Purchase offer shown inside a popup.
/// </summary>
public class DefaultPopupOfferView : MonoBehaviour
{
    [SerializeField] private ButtonBehaviourUI button;

    public event Action OnClick;

    private void Awake()
    {
        button.OnDelayedClick.AddListener(RaiseOnClick);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void RaiseOnClick() => OnClick?.Invoke();
}
