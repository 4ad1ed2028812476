using UnityEngine;

/// <summary>
/// A list of Resources paths, such as the meshes of each evolution step.
/// </summary>
public class ResourcesMapper : ScriptableObject
{
    [SerializeField] private string[] assetPaths;

    public string[] GetAssetPaths() => assetPaths;
}
