/*
 * Loads a Unity object asset of type T from a path.
 */
using UnityEngine;

public interface IAssetLoader
{
    T LoadAsset<T>(string path) where T : Object;
}
