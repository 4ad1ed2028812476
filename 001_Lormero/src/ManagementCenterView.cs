/*
 * World object for the management center. It exposes its click, audio, tutorial pointer and
 * notification targets, toggles interactivity through its clickable, and raises OnDestroyed when
 * Unity destroys it.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(WorldClickable))]
public class ManagementCenterView : MonoBehaviour, IInteractable
{
    [SerializeField] private WorldClickable clickable;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private Transform tutorialPointerPivot;
    [SerializeField] private WorldClickable notification;
    [SerializeField] private WorldClickable cityAvailableNotification;

    public Vector3 Position => transform.position;
    /// <summary>
    /// Subscribers are attached to both the building and its notification, so clicking either
    /// raises the same handler; removal detaches from both.
    /// </summary>
    public event Action OnClick { add { clickable.OnClick += value; notification.OnClick += value; } remove { clickable.OnClick -= value; notification.OnClick -= value; } }
    public event Action OnDestroyed;
    public AudioSource AudioSource => audioSource;
    public Transform TutorialPointerPivot => tutorialPointerPivot;
    public WorldClickable Notification => notification;
    public WorldClickable CityAvailableNotification => cityAvailableNotification;

    public bool Interactable { get => clickable.Interactable; set => clickable.Interactable = value; }

    public void SetEntityActive(bool active) => this.SetActive(active);

    private void OnDestroy() => OnDestroyed?.Invoke();
}
