/*
 * Passes the button's delayed click on as OnClick, using the listener that Awake adds.
 */
using System;
using UnityEngine;

public class SettingsButtonUIView : MonoBehaviour
{
    [SerializeField] private ButtonBehaviourUI button;

    public event Action OnClick;

    private void Awake()
    {
        button.OnDelayedClick.AddListener(RaiseOnClick);
    }

    private void RaiseOnClick() => OnClick?.Invoke();
}
