/*
 * Holds an Animator still, then starts it after a random delay each time the object is enabled.
 */
using System.Collections;
using UnityEngine;

public class RandomAnimStart : MonoBehaviour
{
    [SerializeField]
    private Vector2 _rand = new Vector2(0f, 1f);

    private Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
        animator.enabled = false;
    }

    void OnEnable()
    {
        StartCoroutine(WaitToStart());
    }

    IEnumerator WaitToStart()
    {
        // Waits between _rand.x and _rand.y seconds, which is 0 to 1 by default.
        yield return new WaitForSeconds(Random.Range(_rand.x, _rand.y));
        animator.enabled = true;
    }
}
