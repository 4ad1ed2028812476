/// <summary>
/// Exposes the AssetBundleOperation it defers through DeferredOperation.
/// </summary>
public interface IOperationDeferrer {
    AssetBundleOperation DeferredOperation { get; }
}
