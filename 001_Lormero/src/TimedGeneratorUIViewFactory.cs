/*
 * Instantiates the timed generator label prefab under a pivot, either immediately or on first Lazy
 * Value access.
 */
using System;
using UnityEngine;

public static class TimedGeneratorUIViewFactory
{
    private const string PATH = "TimedGeneratorUIView";

    public static Lazy<TimedGeneratorUIView> CreateLazy(Transform pivot) => new Lazy<TimedGeneratorUIView>(() => Create(pivot));
    public static TimedGeneratorUIView Create(Transform pivot) => GameObject.Instantiate(Resources.Load<TimedGeneratorUIView>(PATH), pivot);
}
