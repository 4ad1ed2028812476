using System;
using UnityEngine;

/// <summary>
/// Scene view shared by the attractions and the entrance: its workstation id, queue line, audio and
/// animator, with taps forwarded from its clickable.
/// </summary>
public abstract class MapEntityView : BaseMeshReplaceable, ICoroutineRunner
{
    [SerializeField] private WorkstationId workstationId;
    [SerializeField] private LineManagerView lineView;
    [SerializeField] private WorldClickable clickable;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] protected Animator attractionAnimator;
    [SerializeField] protected Transform buildStarParticlesPivot;

    public event Action OnClick { add => clickable.OnClick += value; remove => clickable.OnClick -= value; }

    public WorkstationId WorkstationId => workstationId;
    public LineManagerView LineView => lineView;
    public AudioSource AudioSource => audioSource;
    public Vector3 Position => transform.position;

    public bool Interactable
    {
        get => clickable.Interactable;
        set => clickable.Interactable = value;
    }

    /// <summary>
    /// Stars burst from the pivot and return to their pool once they stop.
    /// </summary>
    public void PlayMilestoneAnimation() => HappyParticlesViewFactory.Instance.PlayAndDisable(buildStarParticlesPivot, this);

    protected override void HandleMeshChange(GameObject mesh)
    {
    }
}
