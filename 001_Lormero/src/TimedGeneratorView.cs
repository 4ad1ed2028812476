/*
 * World object for a timed generator. It exposes its UI pivot, audio, clickable and notification,
 * swaps its currency texture, plays particles and destroys itself on Dispose.
 */
using System;
using UnityEngine;

public class TimedGeneratorView : MonoBehaviour, IDisposable
{
    public readonly Guid Id = Guid.NewGuid();

    [SerializeField] private AudioSource audioSource;
    [SerializeField] private Transform uiPivot;
    [SerializeField] private CurrencyParticle particles;
    [SerializeField] private WorldClickable clickable;
    [SerializeField] private GameObject notification;
    [SerializeField] private Renderer currencyIcon;
    public Transform UIPivot => uiPivot;
    public AudioSource AudioSource => audioSource;
    public WorldClickable Clickable => clickable;
    public GameObject Notification => notification;

    public void SetCurrencyTexture(Texture2D texture)
    {
        // Renderer.material gives this renderer its own material instance, so other objects
        // sharing the material keep their icon.
        currencyIcon.material.SetTexture("_BaseMap", texture);
        particles.SetCurrencyParticlesTexture(texture);
    }
    public void PlayParticles() => particles.Play();
    public void Dispose() => Destroy(gameObject);
}
