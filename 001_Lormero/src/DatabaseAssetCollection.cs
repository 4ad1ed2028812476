/*
 * Serves the raw text of named TextAssets and parses it with Json.NET. Get throws
 * InvalidOperationException when no asset has the requested name, and FromJson passes that failure
 * on.
 */
using System.Linq;

using Newtonsoft.Json;

using UnityEngine;

public class DatabaseAssetCollection : ResourcesDatabase<DatabaseAssetCollection>, IDatabaseAssetCollection
{
    [SerializeField]
    private TextAsset[] databases;

    public string Get(string databaseName)
    {
        return databases.First(x => x.name == databaseName).text;
    }

    public T FromJson<T>(string databaseName)
    {
        return JsonConvert.DeserializeObject<T>(Get(databaseName));
    }
}
