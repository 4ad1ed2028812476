/*
 * Wraps the loading of one asset bundle. Load starts a coroutine on the shared runner that asks
 * AssetBundleManager for the bundle and waits on the returned operation. It then raises
 * OnLoadComplete on success, or logs the result's error code and message otherwise.
 */
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Base class with utility methods to load content #AssetBundles.
/// </summary>
public abstract class AssetBundleContent
{
    private const string SEASON_ROOT = "season/";
    private const string ASSET_BUNDLES_ROOT = "assets/assetbundles/season/";

    protected readonly string bundleName;
    protected readonly string BundleRoot;

    public event System.Action OnLoadComplete;
    public IAssetBundleLoadOperation LoadOperation { get; private set; }

    public AssetBundle Bundle => LoadOperation?.Result.Bundle;
    public bool Loaded => LoadOperation != null && LoadOperation.IsDone && !LoadOperation.Result.Failed;

    protected AssetBundleContent(string bundleName)
    {
        BundleRoot = Path.Combine(ASSET_BUNDLES_ROOT, bundleName);
        // For a name such as "ui", the manager gets "season/ui", while BundleRoot becomes the
        // longer assets path.
        this.bundleName = Path.Combine(SEASON_ROOT, bundleName);
    }

    public void Load()
    {
        if (LoadOperation == null)
        {
            // Unity runs the coroutine up to its first yield before returning, so LoadOperation is
            // already set and any later Load call does nothing.
            CoroutineRunner.Instance.StartCoroutine(LoadRoutine());
        }
    }

    private IEnumerator LoadRoutine()
    {
        LoadOperation = AssetBundleManager.LoadAssetBundle(bundleName);

        yield return LoadOperation;

        if (Loaded)
        {
            OnLoadComplete?.Invoke();
        }
        else
        {
            Debug.LogError($"Failed loading AssetBundle content. ErrorCode: {LoadOperation?.Result.ErrorCode} Error: {LoadOperation?.Result.Error}");
        }
    }
}
