/*
 * Hands out particle effects from a shared object pool and attaches each one at the origin of a
 * given parent transform; PlayAndDisable also sets DespawnOnDisable and runs the effect's Play
 * coroutine on the caller's runner.
 */
using UnityEngine;
using Lormero.Utils;

public class HappyParticlesViewFactory
{
    private static HappyParticlesViewFactory _instance;

    public const string HAPPY_PARTICLES_POOL = "HappyParticlesPool";
    public const string HAPPY_PARTICLES_PREFAB = "happy_face_fx";

    public static HappyParticlesViewFactory Instance
    {
        get
        {
            // The instance is created on first access, which also sets up the pool.
            return _instance ?? (_instance = new HappyParticlesViewFactory());
        }
    }

    private readonly ObjectPool pool;

    public HappyParticlesViewFactory()
    {
        // Reuses the pool of this name if it exists, otherwise builds it from the prefab loaded
        // from Resources.
        pool = SingletonMonoBehaviour<ObjectPoolManager>.Instance.GetOrCreatePool(HAPPY_PARTICLES_POOL, Resources.Load<PoolableParticleSystem>(HAPPY_PARTICLES_PREFAB), 0);
    }

    public PoolableParticleSystem GetParticles(Transform parent)
    {
        var happyParticles = pool.GetElement<PoolableParticleSystem>();
        // Passing false keeps local rather than world values, so the next line places the effect
        // at the parent's origin.
        happyParticles.transform.SetParent(parent, false);
        happyParticles.transform.localPosition = Vector3.zero;
        return happyParticles;
    }

    public void PlayAndDisable(Transform parent, ICoroutineRunner coroutineRunner)
    {
        // Draws from the singleton's pool, even when this method is called on another instance.
        var particles = Instance.GetParticles(parent);
        particles.DespawnOnDisable = true;
        coroutineRunner.StartCoroutine(particles.Play());
    }
}
