using UnityEngine;

/// <summary>
/// The entrance: its queue views and express line come from the active mesh and are found again on
/// every mesh swap.
/// </summary>
public class MapEntranceView : MapEntityView
{
    [SerializeField] private Transform exitPosition;
    [SerializeField] private Transform tutorialPointerPivot;
    [SerializeField] private CurrencyParticle particles;

    public Transform ExitPosition => exitPosition;
    public Transform TutorialPointerPivot => tutorialPointerPivot;
    public MapEntranceQueueView[] QueueViews { get; private set; } = new MapEntranceQueueView[0];
    public ExpressLineView ExpressLineView { get; private set; }

    protected override void HandleMeshChange(GameObject mesh)
    {
        base.HandleMeshChange(mesh);
        QueueViews = mesh.GetComponentsInChildren<MapEntranceQueueView>(true);
        ExpressLineView = mesh.GetComponentInChildren<ExpressLineView>(true);
    }

    public void SetCurrencyParticlesTexture(Texture2D texture) => particles.SetCurrencyParticlesTexture(texture);

    public void PlayParticles(BaseParticleLineView line)
    {
        particles.transform.position = line.ParticlePivot.position;
        particles.Play();
    }
}
