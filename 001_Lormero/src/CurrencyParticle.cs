/*
 * Group of particle systems used as one currency burst. Play activates and starts each system.
 * SetCurrencyParticlesTexture puts one texture on each system's main and trail materials.
 */
using UnityEngine;

public class CurrencyParticle : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem[] particles;


    public void Play()
    {
        foreach (var particle in particles)
        {
            particle.SetActive(true);
            particle.Play();
        }
    }


    public void SetCurrencyParticlesTexture(Texture2D texture)
    {
        foreach (var particle in particles)
        {
            SetCurrencyParticlesTexture(particle, texture);
        }
    }


    public static void SetCurrencyParticlesTexture(ParticleSystem particle, Texture2D texture)
    {
        var renderer = particle.GetComponent<ParticleSystemRenderer>();
        // Reading renderer.material gives this renderer its own material instance, so other
        // systems that share the asset keep their texture.
        renderer.material.SetTexture("_BaseMap", texture);
        renderer.trailMaterial.SetTexture("_BaseMap", texture);
    }
}
