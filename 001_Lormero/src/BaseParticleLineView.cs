/*
 * Adds a particle pivot to a line path and logs an error in the editor whenever that pivot is left
 * unassigned.
 */
using UnityEngine;

public abstract class BaseParticleLineView : BaseLineView
{
    [SerializeField]
    private Transform particlePivot;
    
    public Transform ParticlePivot => particlePivot;

    private void OnValidate()
    {
        if (particlePivot == null)
        {
            Debug.LogError("Particle pivot is null! " + transform.parent.name);
        }
    }
}
