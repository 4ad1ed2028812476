/*
 * Puts UnityEngine.Random behind IRandomProvider; the Vector3 overload draws each axis separately
 * through RandomUtils.
 */
using UnityEngine;

public class RandomProvider : IRandomProvider
{
    public static IRandomProvider Instance { get; } = new RandomProvider();

    public float Value => Random.value;

    public int Range(int a, int b) => Random.Range(a, b);

    public float Range(float a, float b) => Random.Range(a, b);

    public Vector3 Range(Vector3 a, Vector3 b) => RandomUtils.Range(a, b);
}
