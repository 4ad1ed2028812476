/*
 * Wraps an asynchronous load from file as a coroutine enumerator. It also exposes the bundle's
 * path, byte progress and a success or failure result.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Loads a bundle from the streaming assets folder; yielding it waits until the load is done.
/// </summary>
public class AssetBundleOperation : IAssetBundleLoadOperation
{
    private readonly AssetBundleCreateRequest request;

    public string BundleName { get; }
    public string BundleUrl { get; }
    public bool IsDone => request.isDone;
    public ulong TotalBytes { get; }
    /// <summary>
    /// The value is an estimate: the load's progress fraction times the file size. For example,
    /// progress 0.5 on a 2000-byte file gives 1000.
    /// </summary>
    public ulong LoadedBytes => (ulong)(request.progress * TotalBytes);

    /// <summary>
    /// Any null bundle is reported as Unknown with the path that was tried.
    /// </summary>
    public AssetBundleLoadResult Result => request.assetBundle != null
        ? new AssetBundleLoadResult(request.assetBundle)
        : new AssetBundleLoadResult(AssetBundleResultCode.Unknown, $"AssetBundle {BundleName} not found at {BundleUrl}");

    public AssetBundleOperation(string bundleName)
    {
        BundleName = bundleName;
        BundleUrl = Path.Combine(Application.streamingAssetsPath, bundleName);
        // The size is read once, at construction. A file that is missing then gives 0, so
        // LoadedBytes stays 0.
        TotalBytes = File.Exists(BundleUrl) ? (ulong)new FileInfo(BundleUrl).Length : 0;
        request = AssetBundle.LoadFromFileAsync(BundleUrl);
    }

    public object Current => null;

    /// <summary>
    /// MoveNext returns true while the load runs, and Current is null. A coroutine yielding this
    /// object therefore waits frame by frame until IsDone.
    /// </summary>
    public bool MoveNext() => !IsDone;

    public void Reset()
    {
    }
}
