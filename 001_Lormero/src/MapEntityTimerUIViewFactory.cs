/*
 * Loads the timer prefab from Resources and instantiates it under the given pivot. The lazy
 * version waits to instantiate until Value is first read.
 */
using System;
using UnityEngine;

public static class MapEntityTimerUIViewFactory
{
    private const string PATH = "MapEntityTimerUIView";

    public static Lazy<MapEntityTimerUIView> CreateLazy(Transform pivot)
    {
        return new Lazy<MapEntityTimerUIView>(
            () => Create(pivot)
        );
    }

    public static MapEntityTimerUIView Create(Transform pivot) => UnityEngine.Object.Instantiate(Resources.Load<MapEntityTimerUIView>(PATH), pivot);
}
