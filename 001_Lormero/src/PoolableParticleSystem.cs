/*
 * Pooled wrapper around a ParticleSystem. Play calls SetActive(true), plays the particles, polls
 * each frame until they stop, then calls SetActive(false). OnDisable hands Despawn to the current
 * session's coroutine runner when DespawnOnDisable is set and a session and runner exist.
 */
using System.Collections;
using Lormero.Utils;

using UnityEngine;

// ReSharper disable once CheckNamespace
public class PoolableParticleSystem : PoolableObject
{
    public ParticleSystem Particles => particles;

    public bool DespawnOnDisable { get; set; } = true;

    [SerializeField]
    private ParticleSystem particles;

    /// <summary>
    /// Runs in the editor when values change, caching the ParticleSystem on this object.
    /// </summary>
    private void OnValidate()
    {
        particles = GetComponent<ParticleSystem>();
    }

    public IEnumerator Play(Transform parent)
    {
        transform.position = parent.position;

        yield return Play();
    }

    public IEnumerator Play()
    {
        this.SetActive(true);
        particles.Play();

        yield return WaitAndDisable();
    }

    private IEnumerator WaitAndDisable()
    {
        while (particles.isPlaying)
            yield return null;

        this.SetActive(false);
    }

    private void OnDisable()
    {
        if (DespawnOnDisable && GameSession.Current != null && GameSession.Current.CoroutineRunner != null)
            GameSession.Current.CoroutineRunner.DelayCall(null, Despawn);
    }

    /// <summary>
    /// Restores DespawnOnDisable to true, so a value turned off for one use does not carry over to
    /// the next spawn.
    /// </summary>
    protected override void OnDespawn()
    {
        DespawnOnDisable = true;
    }

    protected override void OnSpawn()
    {
    }
}
