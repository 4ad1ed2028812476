/*
 * Random source with a float value and ranges over int, float and Vector3.
 */
using UnityEngine;

public interface IRandomProvider {
    float Value { get; }

    int Range(int a, int b);
    float Range(float a, float b);
    Vector3 Range(Vector3 a, Vector3 b);
}
