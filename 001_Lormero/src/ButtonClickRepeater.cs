using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Raises OnClick for a plain click and, while the button is held past the delay, OnRepeatClick
/// once per interval. A hold that repeated does not also raise OnClick on release.
/// </summary>
public class ButtonClickRepeater : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] private ButtonBehaviourUI button;
    [SerializeField] private float repeatDelay = 0.5f;
    [SerializeField] private float repeatInterval = 0.1f;

    private bool pressed;
    private bool repeated;
    private float nextRepeatTime;

    public event Action OnClick;
    public event Action OnRepeatClick;

    private void Awake()
    {
        button.OnDelayedClick.AddListener(HandleClick);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pressed = true;
        repeated = false;
        nextRepeatTime = Time.time + repeatDelay;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressed = false;
    }

    private void OnDisable()
    {
        pressed = false;
    }

    private void Update()
    {
        if (!pressed || !button.Interactable || Time.time < nextRepeatTime)
        {
            return;
        }

        repeated = true;
        nextRepeatTime = Time.time + repeatInterval;
        OnRepeatClick?.Invoke();
    }

    private void HandleClick()
    {
        if (!repeated)
        {
            OnClick?.Invoke();
        }
    }
}
