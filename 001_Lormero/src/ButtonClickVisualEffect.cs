/*
 * Pooled click effect. Play attaches it at the centre of a parent, starts its animation and checks
 * every frame until the animation ends, then deactivates itself. OnDisable then hands the despawn
 * to the session's coroutine runner.
 */
using System.Collections;
using Lormero.Utils;
using UnityEngine;

public class ButtonClickVisualEffect : PoolableObject
{
    [SerializeField]
    private Animation anim = null;

    public IEnumerator Play(Transform parent)
    {
        transform.SetParent(parent, false);
        transform.localPosition = Vector3.zero;
        this.SetActive(true);
        anim.Play();

        yield return WaitAndDisable();
    }

    private IEnumerator WaitAndDisable()
    {
        while (anim.isPlaying)
        {
            yield return null;
        }
        this.SetActive(false);
    }

    private void OnDisable()
    {
        // Despawn goes through the runner's delayed call instead of running inside OnDisable.
        GameSession.Current.CoroutineRunner.DelayCall(null, Despawn);
    }


    protected override void OnDespawn()
    {
    }

    protected override void OnSpawn()
    {
    }
}
