using UnityEngine;

/// <summary>
/// Burst of currency particles on the UI canvas.
/// </summary>
public class UIParticles : MonoBehaviour
{
    [SerializeField] private ParticleSystem particles;

    public void CreateAndPlay(int amount)
    {
        particles.Emit(amount);
    }
}
