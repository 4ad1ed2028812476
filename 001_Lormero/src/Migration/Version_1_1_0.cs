/*
 * Migration to 1.1.0 that pays back hard currency for every epic upgrade level bought under the
 * old cost table, then clears all epic upgrades in every game context. Migrate runs the refund
 * before the reset because the refund reads each upgrade's saved level, and nothing would be left
 * to price once the upgrades are cleared. The returned MigrationInfo carries a flag under
 * REFUNDED_KEY telling whether anything was paid back.
 */
using System.Linq;
using Newtonsoft.Json;

namespace Migration
{
    /// <summary>
    /// 1.1.0 introduces changing epic upgrade data.
    /// Player will be refunded crystals for already purchased upgrades AND all epic upgrades will be reset.
    /// </summary>
    public class Version_1_1_0 : IMigration
    {
        /// <summary>
        /// Key under which the migration info records whether the refund was above zero; it is
        /// public so code reading the info can look it up.
        /// </summary>
        public const string REFUNDED_KEY = "REFUNDED";
        public SemanticVersion Version { get; } = new(1, 1, 0);

        /// <summary>
        /// Old epic upgrade cost table as JSON. Each entry has an id, an upgradeId and a cityId,
        /// and lists a cost and a value per level. The same upgradeId appears once for each cityId,
        /// and the costs can differ between cities.
        /// </summary>
        private const string EPIC_UPGRADES_JSON = "{\"values\":[{\"id\":0,\"upgradeId\":0,\"cityId\":0,\"upgradeValue\":[{\"level\":1,\"cost\":25,\"value\":300},{\"level\":2,\"cost\":75,\"value\":900},{\"level\":3,\"cost\":125,\"value\":1500},{\"level\":4,\"cost\":175,\"value\":2400},{\"level\":5,\"cost\":225,\"value\":3600}]},{\"id\":1,\"upgradeId\":1,\"cityId\":0,\"upgradeValue\":[{\"level\":1,\"cost\":40,\"value\":0.2},{\"level\":2,\"cost\":120,\"value\":0.5},{\"level\":3,\"cost\":200,\"value\":0.8}]},{\"id\":2,\"upgradeId\":2,\"cityId\":0,\"upgradeValue\":[{\"level\":1,\"cost\":75,\"value\":0.05},{\"level\":2,\"cost\":155,\"value\":0.15000000000000002},{\"level\":3,\"cost\":235,\"value\":0.35000000000000003}]},{\"id\":3,\"upgradeId\":3,\"cityId\":0,\"upgradeValue\":[{\"level\":1,\"cost\":20,\"value\":0.03},{\"level\":2,\"cost\":70,\"value\":0.06},{\"level\":3,\"cost\":120,\"value\":0.1}]},{\"id\":4,\"upgradeId\":4,\"cityId\":0,\"upgradeValue\":[{\"level\":1,\"cost\":25,\"value\":0.02},{\"level\":2,\"cost\":50,\"value\":0.04},{\"level\":3,\"cost\":75,\"value\":0.06},{\"level\":4,\"cost\":100,\"value\":0.08},{\"level\":5,\"cost\":125,\"value\":0.1},{\"level\":6,\"cost\":150,\"value\":0.12000000000000001},{\"level\":7,\"cost\":175,\"value\":0.14},{\"level\":8,\"cost\":200,\"value\":0.16},{\"level\":9,\"cost\":225,\"value\":0.18},{\"level\":10,\"cost\":250,\"value\":0.19999999999999998}]},{\"id\":5,\"upgradeId\":5,\"cityId\":0,\"upgradeValue\":[{\"level\":1,\"cost\":50,\"value\":0.05},{\"level\":2,\"cost\":125,\"value\":0.15000000000000002},{\"level\":3,\"cost\":200,\"value\":0.25},{\"level\":4,\"cost\":275,\"value\":0.35},{\"level\":5,\"cost\":350,\"value\":0.5}]},{\"id\":6,\"upgradeId\":6,\"cityId\":0,\"upgradeValue\":[{\"level\":1,\"cost\":100,\"value\":0.05},{\"level\":2,\"cost\":125,\"value\":0.1},{\"level\":3,\"cost\":150,\"value\":0.2},{\"level\":4,\"cost\":175,\"value\":0.30000000000000004},{\"level\":5,\"cost\":200,\"value\":0.4}]},{\"id\":7,\"upgradeId\":0,\"cityId\":1,\"upgradeValue\":[{\"level\":1,\"cost\":30,\"value\":300},{\"level\":2,\"cost\":80,\"value\":900},{\"level\":3,\"cost\":130,\"value\":1500},{\"level\":4,\"cost\":180,\"value\":2400},{\"level\":5,\"cost\":230,\"value\":3600}]},{\"id\":8,\"upgradeId\":1,\"cityId\":1,\"upgradeValue\":[{\"level\":1,\"cost\":50,\"value\":0.2},{\"level\":2,\"cost\":130,\"value\":0.5},{\"level\":3,\"cost\":210,\"value\":0.8}]},{\"id\":9,\"upgradeId\":2,\"cityId\":1,\"upgradeValue\":[{\"level\":1,\"cost\":75,\"value\":0.05},{\"level\":2,\"cost\":155,\"value\":0.15000000000000002},{\"level\":3,\"cost\":235,\"value\":0.35000000000000003}]},{\"id\":10,\"upgradeId\":3,\"cityId\":1,\"upgradeValue\":[{\"level\":1,\"cost\":20,\"value\":0.03},{\"level\":2,\"cost\":70,\"value\":0.06},{\"level\":3,\"cost\":120,\"value\":0.1}]},{\"id\":11,\"upgradeId\":4,\"cityId\":1,\"upgradeValue\":[{\"level\":1,\"cost\":30,\"value\":0.02},{\"level\":2,\"cost\":60,\"value\":0.04},{\"level\":3,\"cost\":90,\"value\":0.06},{\"level\":4,\"cost\":120,\"value\":0.08},{\"level\":5,\"cost\":150,\"value\":0.1},{\"level\":6,\"cost\":180,\"value\":0.12000000000000001},{\"level\":7,\"cost\":210,\"value\":0.14},{\"level\":8,\"cost\":240,\"value\":0.16},{\"level\":9,\"cost\":270,\"value\":0.18},{\"level\":10,\"cost\":300,\"value\":0.19999999999999998}]},{\"id\":12,\"upgradeId\":5,\"cityId\":1,\"upgradeValue\":[{\"level\":1,\"cost\":50,\"value\":0.05},{\"level\":2,\"cost\":125,\"value\":0.15000000000000002},{\"level\":3,\"cost\":200,\"value\":0.25},{\"level\":4,\"cost\":275,\"value\":0.35},{\"level\":5,\"cost\":350,\"value\":0.5}]},{\"id\":13,\"upgradeId\":6,\"cityId\":1,\"upgradeValue\":[{\"level\":1,\"cost\":120,\"value\":0.05},{\"level\":2,\"cost\":145,\"value\":0.1},{\"level\":3,\"cost\":170,\"value\":0.2},{\"level\":4,\"cost\":195,\"value\":0.30000000000000004},{\"level\":5,\"cost\":220,\"value\":0.4}]},{\"id\":14,\"upgradeId\":0,\"cityId\":2,\"upgradeValue\":[{\"level\":1,\"cost\":30,\"value\":300},{\"level\":2,\"cost\":80,\"value\":900},{\"level\":3,\"cost\":130,\"value\":1500},{\"level\":4,\"cost\":180,\"value\":2400},{\"level\":5,\"cost\":230,\"value\":3600}]},{\"id\":15,\"upgradeId\":1,\"cityId\":2,\"upgradeValue\":[{\"level\":1,\"cost\":50,\"value\":0.2},{\"level\":2,\"cost\":130,\"value\":0.5},{\"level\":3,\"cost\":210,\"value\":0.8}]},{\"id\":16,\"upgradeId\":2,\"cityId\":2,\"upgradeValue\":[{\"level\":1,\"cost\":75,\"value\":0.05},{\"level\":2,\"cost\":155,\"value\":0.15000000000000002},{\"level\":3,\"cost\":235,\"value\":0.35000000000000003}]},{\"id\":17,\"upgradeId\":3,\"cityId\":2,\"upgradeValue\":[{\"level\":1,\"cost\":20,\"value\":0.03},{\"level\":2,\"cost\":70,\"value\":0.06},{\"level\":3,\"cost\":120,\"value\":0.1}]},{\"id\":18,\"upgradeId\":4,\"cityId\":2,\"upgradeValue\":[{\"level\":1,\"cost\":30,\"value\":0.02},{\"level\":2,\"cost\":60,\"value\":0.04},{\"level\":3,\"cost\":90,\"value\":0.06},{\"level\":4,\"cost\":120,\"value\":0.08},{\"level\":5,\"cost\":150,\"value\":0.1},{\"level\":6,\"cost\":180,\"value\":0.12000000000000001},{\"level\":7,\"cost\":210,\"value\":0.14},{\"level\":8,\"cost\":240,\"value\":0.16},{\"level\":9,\"cost\":270,\"value\":0.18},{\"level\":10,\"cost\":300,\"value\":0.19999999999999998}]},{\"id\":19,\"upgradeId\":5,\"cityId\":2,\"upgradeValue\":[{\"level\":1,\"cost\":50,\"value\":0.05},{\"level\":2,\"cost\":125,\"value\":0.15000000000000002},{\"level\":3,\"cost\":200,\"value\":0.25},{\"level\":4,\"cost\":275,\"value\":0.35},{\"level\":5,\"cost\":350,\"value\":0.5}]},{\"id\":20,\"upgradeId\":6,\"cityId\":2,\"upgradeValue\":[{\"level\":1,\"cost\":120,\"value\":0.05},{\"level\":2,\"cost\":145,\"value\":0.1},{\"level\":3,\"cost\":170,\"value\":0.2},{\"level\":4,\"cost\":195,\"value\":0.30000000000000004},{\"level\":5,\"cost\":220,\"value\":0.4}]}]}";

        public IMigrationInfo Migrate(string saveJson, GameSaveModel model)
        {
            // Created first so the refund step can record its flag on the same info that is
            // returned.
            MigrationInfo info = new(Version);

            RefundEpicUpgrades(model, info);
            ResetEpicUpgrades(model);

            return info;
        }

        private void RefundEpicUpgrades(GameSaveModel model, MigrationInfo info)
        {
            // Deserializes the table on every call, then sums, over the saved upgrades of all
            // contexts, the costs of the levels up to each saved level.
            var json = JsonConvert.DeserializeObject<EpicUpgradeSettings>(EPIC_UPGRADES_JSON);

            // Each saved upgrade is a pair of upgrade id (Key) and purchased level (Value), as the
            // loop below reads them.
            var epicUpgrades = model.GameContextsData.SelectMany(x => x.Value.EpicUpgrades.Upgrades);
            var hardCurrencyRefund = 0;

            foreach (var epicUpgrade in epicUpgrades)
            {
                // First takes the earliest table entry with a matching upgradeId, which in this
                // table is always the cityId 0 entry, and throws if none matches. Example: upgrade
                // 0 saved at level 3 sums the level 1 to 3 costs, 25 + 75 + 125 = 225; level 0
                // sums nothing.
                hardCurrencyRefund += json.EpicUpgrades.First(x => x.UpgradeId == epicUpgrade.Key).UpgradeValues
                    .Where(x => x.Level <= epicUpgrade.Value)
                    .Sum(x => x.Cost);
            }

            // Current and TotalEarned are raised by the same amount, so the refund also counts as
            // earned currency.
            model.PlayerModel.HardCurrency.Current += hardCurrencyRefund;
            model.PlayerModel.HardCurrency.TotalEarned += hardCurrencyRefund;

            // The flag is true only when something was refunded; a save with no upgrades, or only
            // level-0 ones, reports false.
            info.SetInfo(REFUNDED_KEY, hardCurrencyRefund > 0);
        }

        private void ResetEpicUpgrades(GameSaveModel model)
        {
            // Clears each context's upgrade collection in place rather than replacing it.
            foreach (var context in model.GameContextsData)
            {
                context.Value.EpicUpgrades.Upgrades.Clear();
            }
        }
    }
}
