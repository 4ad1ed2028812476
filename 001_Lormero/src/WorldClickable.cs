using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A map object the player can tap; the tap is reported through OnClick only while Interactable.
/// </summary>
public class WorldClickable : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private bool interactable = true;

    public event Action OnClick;

    public bool Interactable
    {
        get => interactable;
        set => interactable = value;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (interactable)
        {
            OnClick?.Invoke();
        }
    }
}
