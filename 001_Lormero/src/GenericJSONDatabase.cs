/*
 * A lazily created singleton per subclass that reads the text asset named by Path through
 * DatabaseAssetCollection and parses it into Collection. Collection stays null until Load is
 * called.
 */
using Newtonsoft.Json;

public abstract class GenericJSONDatabase<TDatabase, TList> where TDatabase : GenericJSONDatabase<TDatabase, TList>, new()
{
    private static TDatabase instance;

    protected abstract string Path { get; }

    public static TDatabase Instance => instance ?? (instance = new TDatabase());

    public TList Collection { get; private set; }

    public static string ReadFromPath(string path)
    {
        return ResourcesDatabase<DatabaseAssetCollection>.Instance.Get(path);
    }

    public void Load()
    {
        string json = ReadFromPath(Path);
        Collection = JsonConvert.DeserializeObject<TList>(json);
    }
}
