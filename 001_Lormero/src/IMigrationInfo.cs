/*
 * Result of a migration, holding the version applied and a read-only dictionary of extra info
 * keyed by string.
 */
using System.Collections.Generic;

public interface IMigrationInfo {
    SemanticVersion MigrationVersion { get; }
    IReadOnlyDictionary<string, object> Info { get; }
}
