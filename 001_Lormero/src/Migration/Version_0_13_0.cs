/*
 * Migration to 0.13.0 that discards any saved tutorial progress. In its place it stores a sequence
 * built around a step created with -1 and TutorialStepId.Invalid, plus freshly constructed dynamic
 * data.
 */
namespace Migration
{
    public class Version_0_13_0 : IMigration
    {
        public SemanticVersion Version { get; } = new SemanticVersion(0, 13, 0);

        public IMigrationInfo Migrate(string saveJson, GameSaveModel model)
        {
            MigrateTutorial(model);
            return new MigrationInfo(Version);
        }

        private void MigrateTutorial(GameSaveModel model)
        {
            model.GameSessionData.Tutorial =
                new TutorialData(new TutorialSequenceData(new SequenceTutorialStepData(-1, TutorialStepId.Invalid, 0, true), true), new TutorialDynamicData());
        }
    }
}
