/*
 * Supplies the smoke effect for build and destruction from a pool that starts empty and is filled
 * from a prefab in Resources. Each effect is parented to the caller's transform, placed at its
 * origin and set playing.
 */
using UnityEngine;
using Lormero.Utils;

/// <summary>
/// Pooled smoke for the build and destruction animations; the caller despawns it when done.
/// </summary>
public class BuildFeedbackParticlesFactory
{
    private const string SMOKE_PARTICLES_POOL = "BuildSmokeParticlesPool";
    private const string SMOKE_PARTICLES_PREFAB = "build_smoke_fx";

    private static BuildFeedbackParticlesFactory instance;

    public static BuildFeedbackParticlesFactory Instance => instance ?? (instance = new BuildFeedbackParticlesFactory());

    private readonly ObjectPool smokePool;

    public BuildFeedbackParticlesFactory()
    {
        // The pool is set up when the singleton is first read, and starts empty with initial size
        // 0.
        smokePool = SingletonMonoBehaviour<ObjectPoolManager>.Instance.GetOrCreatePool(SMOKE_PARTICLES_POOL, Resources.Load<PoolableParticleSystem>(SMOKE_PARTICLES_PREFAB), 0);
    }

    public PoolableParticleSystem GetSmokeParticles(Transform parent)
    {
        var particles = smokePool.GetElement<PoolableParticleSystem>();
        // With DespawnOnDisable off, disabling the effect does not return it to the pool.
        particles.DespawnOnDisable = false;
        // worldPositionStays is false, so setting the local position to zero puts the effect
        // exactly at the parent's origin.
        particles.transform.SetParent(parent, false);
        particles.transform.localPosition = Vector3.zero;
        particles.SetActive(true);
        particles.Particles.Play();
        return particles;
    }
}
