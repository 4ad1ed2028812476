using System;
using UnityEngine;

/// <summary>
/// Button with a check mark; clicking only raises OnClick, the owner sets Selected.
/// </summary>
public class Checkbox : MonoBehaviour
{
    [SerializeField] private ButtonBehaviourUI button;
    [SerializeField] private GameObject checkmark;

    public event Action OnClick;

    public bool Selected
    {
        get => checkmark.activeSelf;
        set => checkmark.SetActive(value);
    }

    private void Awake()
    {
        button.OnDelayedClick.AddListener(RaiseOnClick);
    }

    private void RaiseOnClick() => OnClick?.Invoke();
}
