using UnityEngine;

/// <summary>
/// Canvas holding the currency particle effects.
/// </summary>
public class UIParticlesManager : MonoBehaviour
{
    [SerializeField] private Canvas canvas;
    [SerializeField] private SoftCurrencyParticles softCurrency;
    [SerializeField] private HardCurrencyParticles hardCurrency;

    public SoftCurrencyParticles SoftCurrency => softCurrency;
    public HardCurrencyParticles HardCurrency => hardCurrency;

    public void SetCamera(Camera camera)
    {
        canvas.worldCamera = camera;
        // One unit past the near plane keeps the effects in front of the camera: near 0.3 gives
        // 1.3.
        canvas.planeDistance = camera.nearClipPlane + 1f;
    }
}
