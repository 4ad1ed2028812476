/*
 * Walks a transform hierarchy depth-first and destroys each shared mesh named with a "Combined"
 * prefix on the root's descendants.
 */
using System;
using UnityEngine;

public static class CombinedMeshUtils
{
    public static void UnloadCombinedMeshes(Transform root)
    {
        var childCount = root.childCount;
        for (var i = 0; i < childCount; i++)
        {
            var child = root.GetChild(i);
            var filter = child.GetComponent<MeshFilter>();
            if (filter != null && filter.sharedMesh != null && filter.sharedMesh.name.StartsWith("Combined", StringComparison.Ordinal))
            {
                // Passing true allows destroying the mesh asset itself, so every filter sharing it
                // loses it.
                UnityEngine.Object.DestroyImmediate(filter.sharedMesh, true);
            }

            UnloadCombinedMeshes(child);
        }
    }
}
