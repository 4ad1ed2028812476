/*
 * Upgrades a deserialized save in place. It runs, in ascending version order, every registered
 * migration newer than the save's version, then stamps the save with the running app version.
 * IsMigrationInProgress is true only while Migrate runs. A save below the minimum supported
 * version is discarded and replaced by a fresh one.
 */
using System.Linq;
using System.Collections.Generic;

public static class GameSaveMigration
{
    public static bool IsMigrationInProgress { get; private set; }

    private static readonly SemanticVersion MIN_SUPPORTED_VERSION = new SemanticVersion(0, 0, 0);

    public static IMigration[] Migrations = new IMigration[]
    {
        new Migration.Version_0_10_0(),
        new Migration.Version_0_13_0(),
        new Migration.Version_0_14_0(),
        new Migration.Version_0_19_0(),
        new Migration.Version_1_1_0()
    };

    public static MigrationResult Migrate(string saveJson, GameSaveModel gameSave)
    {
        try
        {
            EvaluateSaveDeprecation(gameSave.Version);

            IsMigrationInProgress = true;
            // Order comes from each migration's Version, not from its position in the array.
            var orderedMigrations = Migrations.OrderBy(x => x.Version);
            var message = gameSave.Version;
            var migrationInfo = new List<IMigrationInfo>();

            foreach (var migration in orderedMigrations)
            {
                // Compared against the save's current Version on every pass. message only tracks
                // the previous version for the log line.
                if (gameSave.Version < migration.Version)
                {
                    migrationInfo.Add(migration.Migrate(saveJson, gameSave));
                    UnityEngine.Debug.Log($"Migrated from {message} to {migration.Version}".ToColor(ColorPresets.Periwinkle));
                    message = migration.Version;
                }
            }

            // Read after the loop, so it is whatever Version the save holds once migrations ran,
            // before the app version overwrites it.
            var loadedVersion = gameSave.Version;
            gameSave.Version = ApplicationSession.Version;
            gameSave.UpdateVersionHistory();
            return new MigrationResult(gameSave, loadedVersion, migrationInfo);

        }
        catch (MigrationAbortAndWipeSaveException e)
        {
            // Only this exception is handled: the caller gets an empty save with ZeroVersion and
            // no info. Any other exception propagates after finally clears the flag.
            UnityEngine.Debug.Log(e.Message.ToColor(ColorPresets.SaddleBrown));
            return new MigrationResult(new GameSaveModel(), SemanticVersion.ZeroVersion, new IMigrationInfo[0]);
        }
        finally
        {
            IsMigrationInProgress = false;
        }
    }

    private static void EvaluateSaveDeprecation(SemanticVersion current)
    {
        if (current < MIN_SUPPORTED_VERSION) throw new MigrationAbortAndWipeSaveException(
            current,
            MIN_SUPPORTED_VERSION,
            $"Support for versions prior to {MIN_SUPPORTED_VERSION} was deprecated");
    }
}
