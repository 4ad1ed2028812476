/*
 * Immutable bundle of a loaded save file, a version and the per-migration info list, all set once
 * in the constructor.
 */
using System.Collections.Generic;

public class GameSaveLoadResult
{
    public readonly GameSaveFile SaveFile;
    public readonly SemanticVersion Version;
    public readonly IReadOnlyList<IMigrationInfo> MigrationsInfo;

    public GameSaveLoadResult(GameSaveFile saveFile, SemanticVersion version, IReadOnlyList<IMigrationInfo> migrationsInfo)
    {
        SaveFile = saveFile;
        Version = version;
        MigrationsInfo = migrationsInfo;
    }
}
