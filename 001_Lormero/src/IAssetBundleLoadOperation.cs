/*
 * Asset bundle load that is also an enumerator, so coroutines can yield it; it exposes bundle
 * name, URL, byte progress and result.
 */
using System.Collections;

public interface IAssetBundleLoadOperation : IEnumerator
{
    AssetBundleLoadResult Result { get; }
    bool IsDone { get; }
    string BundleName { get; }
    string BundleUrl { get; }
    ulong LoadedBytes { get; }
    ulong TotalBytes { get; }
}
