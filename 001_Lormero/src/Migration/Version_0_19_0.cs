/*
 * Migration to 0.19.0 that rebuilds the dynamic tutorial step list from a fixed set of six steps.
 * It also marks the sports calendar's schedule tutorial as already triggered.
 */
namespace Migration
{
    public class Version_0_19_0 : IMigration
    {
        public SemanticVersion Version { get; } = new SemanticVersion(0, 19, 0);

        public IMigrationInfo Migrate(string saveJson, GameSaveModel model)
        {
            MigrateTutorial(model);
            MigrateCalendar(model);
            return new MigrationInfo(Version);
        }

        private void MigrateTutorial(GameSaveModel model)
        {
            // Replacing the list first drops any saved steps, so afterwards it holds exactly these
            // six entries, each created with 0 and true.
            model.GameSessionData.Tutorial.Dynamic.Steps = new();

            var oldTutorialSteps = new[]
            {
                TutorialStepId.EntranceBottleneck, TutorialStepId.QuestsUnlock, TutorialStepId.ScheduleUnlock,
                TutorialStepId.AdvertisementCampaignUnlock, TutorialStepId.ShopEpicUpgrade, TutorialStepId.CityManagementUnlock
            };

            foreach (var step in oldTutorialSteps)
                model.GameSessionData.Tutorial.Dynamic.Steps.Add(new TutorialStepData(step, 0, true));
        }
        
        private void MigrateCalendar(GameSaveModel model)
        {
            model.GameSessionData.SportsCalendar.WasTutorialScheduleTriggered = true;
        }
    }
}
