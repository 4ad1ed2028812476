/// <summary>
/// Reads a named database as a string or deserializes it from JSON.
/// </summary>
public interface IDatabaseAssetCollection
{
    string Get(string databaseName);
    T FromJson<T>(string databaseName);
}
