/*
 * Key-value notes attached to one migration version. SetInfo overwrites an existing key instead of
 * throwing, and Info exposes the notes read-only.
 */
using System.Collections.Generic;

public class MigrationInfo : IMigrationInfo
{
    public SemanticVersion MigrationVersion { get; }

    public IReadOnlyDictionary<string, object> Info => info;

    private readonly Dictionary<string, object> info = new Dictionary<string, object>();

    public MigrationInfo(SemanticVersion version)
    {
        MigrationVersion = version;
    }

    public void SetInfo(string key, object value)
    {
        info[key] = value;
    }
}
