/// <summary>
/// Save migration for one semantic version, taking the save JSON and save model and returning
/// migration info.
/// </summary>
public interface IMigration {
    SemanticVersion Version { get; }

    IMigrationInfo Migrate(string saveJson, GameSaveModel model);
}
