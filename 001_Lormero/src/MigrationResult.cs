/*
 * Immutable result of GameSaveMigration.Migrate: the save, its pre-stamp version and the info each
 * executed migration returned, in run order.
 */
using System.Collections.Generic;

public class MigrationResult
{
    public readonly GameSaveModel GameSave;
    public readonly SemanticVersion LoadedVersion;
    public readonly IReadOnlyList<IMigrationInfo> MigrationsInfo;

    public MigrationResult(GameSaveModel gameSave, SemanticVersion loadedVersion, IReadOnlyList<IMigrationInfo> migrationsInfo)
    {
        GameSave = gameSave;
        LoadedVersion = loadedVersion;
        MigrationsInfo = migrationsInfo;
    }
}
