/*
 * Implements asset loading with Unity's Resources.Load, by path under Resources folders.
 */
using UnityEngine;

public class ResourcesLoader : IAssetLoader
{
    public T LoadAsset<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }
}
