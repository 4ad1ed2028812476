/*
 * Loads the Cloud Build manifest text asset from Resources and returns its entries as "key: value"
 * lines joined by newlines.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public static class CloudBuildMetadataInfo
{
    public static string GetMetadata()
    {
        try
        {
            var manifest = Resources.Load<TextAsset>("UnityCloudBuildManifest");
            if (manifest == null)
            {
                // Null means no manifest asset exists; a parse failure instead logs and returns an
                // empty string.
                return null;
            }

            var manifestDict = JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, string>>(manifest.text);
            return string.Join("\n", manifestDict.Select(x => x.Key + ": " + x.Value));
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            return "";
        }
    }
}
