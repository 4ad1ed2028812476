/*
 * Migration to 0.10.0. It copies the entrance's income and capacity levels from the raw save JSON,
 * where the entrance is listed among the first game context's attractions, into the Map0 context
 * as dedicated entrance data.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace Migration
{
    public class Version_0_10_0 : IMigration
    {
        public SemanticVersion Version { get; } = new SemanticVersion(0, 10, 0);

        public IMigrationInfo Migrate(string saveJson, GameSaveModel model)
        {
            MigrateEntranceModel(saveJson, model);
            return new MigrationInfo(Version);
        }

        private void MigrateEntranceModel(string saveJson, GameSaveModel model)
        {
            // A missing key along this path, or no attraction with the Entrance id, makes the
            // migration throw.
            var data = JObject.Parse(saveJson)["model"]["gameContextModels"][0]["value"]["attractions"].ToObject<MigrationMapAttractionData[]>()
                .First(x => x.Id == WorkstationId.Entrance);

            var entranceData = new MapEntranceData(data.IncomeLevel, data.CapacityLevel);

            GameContextData context = model.GetGameContextModel(MapId.Map0);
            context.OverrideEntrance(entranceData);
        }

        /// <summary>
        /// OptIn binds only the [JsonProperty] members when converting each attraction.
        /// </summary>
        [JsonObject(MemberSerialization.OptIn)]
        private class MigrationMapAttractionData
        {
            [JsonProperty] public WorkstationId Id { get; set; }
            [JsonProperty] public int IncomeLevel { get; set; }
            [JsonProperty] public int CapacityLevel { get; set; }
            [JsonProperty] public int QueueLevel { get; set; }
        }
    }
}
