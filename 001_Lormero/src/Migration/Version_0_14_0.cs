/*
 * Migration to 0.14.0 that grants hard currency for income levels already reached on attractions
 * in every game context.
 */
using System.Linq;

namespace Migration
{
    public class Version_0_14_0 : IMigration
    {
        public SemanticVersion Version { get; } = new SemanticVersion(0, 14, 0);

        public IMigrationInfo Migrate(string saveJson, GameSaveModel model)
        {
            AwardBonusLevelsRewards(model);
            return new MigrationInfo(Version);
        }

        private void AwardBonusLevelsRewards(GameSaveModel model)
        {
            var incomeLevels = model.GameContextsData.Values.SelectMany(x => x.Attractions.Select(y => y.IncomeLevel));
            // Each attraction earns one unit per threshold at or below its income level: level 120
            // passes 12, 75 and 100, so it adds 3. Both Current and TotalEarned grow by the total.
            var levelRewards = new[] { 12, 75, 100, 150, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1250, 1500, 2000, 2250, 2500, 2750, 3000 };
            var crystalRewards = 0;

            foreach (var level in incomeLevels)
                crystalRewards += levelRewards.Count(x => x <= level);

            model.PlayerModel.HardCurrency.Current += crystalRewards;
            model.PlayerModel.HardCurrency.TotalEarned += crystalRewards;
        }
    }
}
