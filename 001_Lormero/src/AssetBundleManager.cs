/// <summary>
/// Each call starts a new AssetBundleOperation; no load is cached or reused.
/// </summary>
public static class AssetBundleManager
{
    public static IAssetBundleLoadOperation LoadAssetBundle(string bundleName) => new AssetBundleOperation(bundleName);
}
