using UnityEngine;

public class HardCurrencyParticles : UIParticles
{
    /// <summary>
    /// Emits from the given world position, e.g. the pivot of the element that earned the reward.
    /// </summary>
    public void CreateAndPlay(int amount, Vector3 position)
    {
        transform.position = position;
        CreateAndPlay(amount);
    }
}
