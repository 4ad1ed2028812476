/*
 * Keeps a particle system renderer's sorting order equal to the value CanvasSortingOrderSettings
 * gives for the chosen CanvasId, so the particles layer with that canvas. The order is applied on
 * Awake, whenever the settings raise OnChange, and whenever CanvasId is assigned; ExecuteAlways
 * makes this happen in the editor too.
 */
using UnityEngine;

[ExecuteAlways]
[RequireComponent(typeof(ParticleSystemRenderer))]
public class CanvasParticleSystemSortingOrder : MonoBehaviour
{
    [SerializeField] private CanvasId canvasId;

    public CanvasId CanvasId
    {
        get { return canvasId; }
        set
        {
            canvasId = value;
            UpdateSortingOrder();
        }
    }


    private ParticleSystemRenderer _particleSystem;

    private ParticleSystemRenderer ParticleSystem
        => _particleSystem ?? (_particleSystem = GetComponent<ParticleSystemRenderer>());

    private void Awake()
    {
        CanvasSortingOrderSettings.Instance.OnChange += UpdateSortingOrder;
        UpdateSortingOrder();
    }

    private void UpdateSortingOrder()
                => ParticleSystem.sortingOrder = CanvasSortingOrderSettings.Instance.GetSortingOrder(CanvasId);

    private void OnDestroy()
        => CanvasSortingOrderSettings.Instance.OnChange -= UpdateSortingOrder;
}
