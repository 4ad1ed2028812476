/*
 * Searches a transform's descendants depth-first for the first exact name match and returns null
 * if none is found; the parent itself is never checked.
 */
using UnityEngine;


public static class TransformExtensions
{
    public static Transform FindChildRecursive(string name, Transform parent)
    {
        foreach (Transform child in parent)
        {
            if (child.name == name)
            {
                return child;
            }

            Transform found = FindChildRecursive(name, child);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }
}
