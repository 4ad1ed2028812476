/*
 * Wraps Ionic.Zlib GZip string compression. The async forms run the same work on the thread pool
 * so callers don't block.
 */
using UnityEngine;
using Ionic.Zlib;
using System.Threading.Tasks;

public static class CloudCompressedDataHandler
{
    public static byte[] Compress(string value)
    {
        return GZipStream.CompressString(value);
    }
    public static string Decompress(byte[] data)
    {
        return GZipStream.UncompressString(data);
    }

    public static Task<byte[]> CompressAsync(string value)
    {
        return Task.Run(() => Compress(value));
    }

    public static Task<string> DecompressAsync(byte[] data)
    {
        return Task.Run(() => Decompress(data));
    }
}
