using UnityEngine;

/// <summary>
/// Represents the result received after loading an <see cref="AssetBundle"/>.
/// </summary>
public readonly struct AssetBundleLoadResult
{
    public readonly AssetBundle Bundle;
    public readonly long ErrorCode;
    public readonly string Error;

    // Determines if the Load operation fail.
    public bool Failed => ErrorCode != 0;

    // Determines if the Load operation failed with a code that can be retried.
    public bool CanRetry
    {
        get
        {
            switch (ErrorCode)
            {
                // Only these codes retry: -2, 408 (request timeout) and 504 (gateway timeout); all
                // others are final.
                case -2:
                case 408:
                case 504:
                    return true;
                default:
                    return false;
            }
        }
    }

    public AssetBundleLoadResult(AssetBundleResultCode errorCode, string error)
        : this(null, (long)errorCode, error) { }

    public AssetBundleLoadResult(long errorCode, string error)
        : this(null, errorCode, error) { }

    public AssetBundleLoadResult(AssetBundle bundle) : this(bundle, 0, null) { }

    private AssetBundleLoadResult(AssetBundle bundle, long errorCode, string error)
    {
        Bundle = bundle;
        ErrorCode = errorCode;
        Error = error;
    }
}
