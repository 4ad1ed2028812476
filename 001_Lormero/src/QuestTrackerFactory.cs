/*
 * Maps each quest's category to a tracker object that watches one game model, and pairs that model
 * with the icon and background colour shown for the quest. Create switches on the category:
 * stadium quests watch the management center, entrance-efficiency quests watch a map's entrance,
 * ticket-level quests watch one workstation's attraction on a map, and ad-use quests watch an ad
 * placement. Map models come from the live active map when the quest's map is the one in play, and
 * from a viewless model otherwise. A null result means no tracker could be built.
 */
using IdleSports;
using IdleSports.Quests.Trackers;
using System.Linq;
using Unity.Lormero.AdManager.Scripts.PlacementModels;

public class QuestTrackerFactory : IQuestTrackerFactory
{
    #region Singleton

    private static QuestTrackerFactory _instance;

    /// <summary>
    /// Created on first access and reused after that. No constructor is declared, so the implicit
    /// public one still lets other instances be made.
    /// </summary>
    public static QuestTrackerFactory Instance => _instance ?? (_instance = new QuestTrackerFactory());

    #endregion

    public IQuestTracker Create(QuestData data)
    {
        // Each map's group has the same layout: the reach-stadium quest, the entrance quest for
        // that map, then five ticket-level quests on Workstation1 through Workstation5. For
        // example, SurfingTicketLevel resolves to Map1 and Workstation3.
        switch (data.CategoryId)
        {
            // Default Map
            case QuestCategoryId.SportsCityReachStadium:
                // Every reach-stadium category, whatever its map, builds the same kind of tracker
                // over the single management center from the map manager. No map id is passed.
                return GetReachStadiumTracker(data);
            case QuestCategoryId.SportsCityEntranceEfficiencyLevel:
                return GetEntranceRoundTimeTracker(data, MapId.Map0);
            case QuestCategoryId.TennisTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map0, WorkstationId.Workstation1);
            case QuestCategoryId.AthleticsTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map0, WorkstationId.Workstation2);
            case QuestCategoryId.PoolTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map0, WorkstationId.Workstation3);
            case QuestCategoryId.RacingTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map0, WorkstationId.Workstation4);
            case QuestCategoryId.SoccerTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map0, WorkstationId.Workstation5);

            // Advertisement
            case QuestCategoryId.VipAdUses:
                // The category names differ from the ad source they count: VIP ads count
                // InvestorReward placements, and advertisement campaigns count
                // ProductionMultiplier placements.
                return GetAdUsesTracker(data, AdSource.InvestorReward);
            case QuestCategoryId.CityBoostAdUses:
                return GetAdUsesTracker(data, AdSource.CityBoost);
            case QuestCategoryId.AdvertisementCampaignAdUses:
                return GetAdUsesTracker(data, AdSource.ProductionMultiplier);

            // Map 2
            case QuestCategoryId.SummerCityReachStadium:
                return GetReachStadiumTracker(data);
            case QuestCategoryId.SummerCityEntranceEfficiencyLevel:
                return GetEntranceRoundTimeTracker(data, MapId.Map1);
            case QuestCategoryId.BeachVolleyTicketLevels:
                return GetIncomeLevelTracker(data, MapId.Map1, WorkstationId.Workstation1);
            case QuestCategoryId.BeachSoccerTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map1, WorkstationId.Workstation2);
            case QuestCategoryId.SurfingTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map1, WorkstationId.Workstation3);
            case QuestCategoryId.SailingTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map1, WorkstationId.Workstation4);
            case QuestCategoryId.BmxTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map1, WorkstationId.Workstation5);

            // Map 3
            case QuestCategoryId.SnowlandReachStadium:
                return GetReachStadiumTracker(data);
            case QuestCategoryId.SnowlandEntranceEfficiencyLevel:
                return GetEntranceRoundTimeTracker(data, MapId.Map2);
            case QuestCategoryId.SkiingTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map2, WorkstationId.Workstation1);
            case QuestCategoryId.BobsledTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map2, WorkstationId.Workstation2);
            case QuestCategoryId.FigureSkatingTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map2, WorkstationId.Workstation3);
            case QuestCategoryId.HockeyTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map2, WorkstationId.Workstation4);
            case QuestCategoryId.SnowballFightTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map2, WorkstationId.Workstation5);

            // Map 4
            case QuestCategoryId.ExtremeTownReachStadium:
                return GetReachStadiumTracker(data);
            case QuestCategoryId.ExtremeTownEntranceEfficiencyLevel:
                return GetEntranceRoundTimeTracker(data, MapId.Map3);
            case QuestCategoryId.ClimbingTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map3, WorkstationId.Workstation1);
            case QuestCategoryId.RaftingTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map3, WorkstationId.Workstation2);
            case QuestCategoryId.SkateboardingTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map3, WorkstationId.Workstation3);
            case QuestCategoryId.ZorbingTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map3, WorkstationId.Workstation4);
            case QuestCategoryId.SkydivingFightTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map3, WorkstationId.Workstation5);

            // Map 5
            case QuestCategoryId.SpringTownReachStadium:
                return GetReachStadiumTracker(data);
            case QuestCategoryId.SpringTownEntranceEfficiencyLevel:
                return GetEntranceRoundTimeTracker(data, MapId.Map4);
            case QuestCategoryId.BasketballTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map4, WorkstationId.Workstation1);
            case QuestCategoryId.BaseballTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map4, WorkstationId.Workstation2);
            case QuestCategoryId.EquestrianismTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map4, WorkstationId.Workstation3);
            case QuestCategoryId.GolfTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map4, WorkstationId.Workstation4);
            case QuestCategoryId.AmericanFootballTicketLevel:
                return GetIncomeLevelTracker(data, MapId.Map4, WorkstationId.Workstation5);
        }

        // Reached for any category not listed above. Callers get null instead of an exception.
        return null;
    }

    private ReachStadiumTracker GetReachStadiumTracker(QuestData data)
    {
        // Uses the stadium sprite and colour from the quest icon database, so every stadium quest
        // looks the same on every map.
        return new ReachStadiumTracker(
            data,
            GetManagementCenterModel(),
            ResourcesDatabase<QuestIconDatabase>.Instance.StadiumSprite,
            ResourcesDatabase<QuestIconDatabase>.Instance.StadiumBackgroundColor);
    }

    private EntranceRoundTimeTracker GetEntranceRoundTimeTracker(QuestData data, MapId mapId)
    {
        var model = GetEntranceModel(mapId);
        // A missing entrance model makes Create return null instead of building a tracker without
        // a model.
        if (model == null) return null;

        // The icon and background colour are looked up in that map's settings by the entrance
        // model's own Id, so the entrance needs an entry in WorkstationIcons.
        return new EntranceRoundTimeTracker(
            data,
            model,
            MapSettings.Load(mapId).WorkstationIcons.GetById(model.Id).Icon,
            MapSettings.Load(mapId).WorkstationIcons.GetById(model.Id).BackgroundColor);
    }

    private IncomeLevelTracker GetIncomeLevelTracker(QuestData data, MapId mapId, WorkstationId id)
    {
        var model = GetAttractionModel(mapId, id);
        // Null either when no model exists for the map or when the map has no attraction with this
        // workstation id.
        if (model == null) return null;

        // The icon is keyed by the attraction's Id in the settings of the map the quest names, not
        // the active map.
        return new IncomeLevelTracker(
            data,
            model,
            MapSettings.Load(mapId).WorkstationIcons.GetById(model.Id).Icon,
            MapSettings.Load(mapId).WorkstationIcons.GetById(model.Id).BackgroundColor);
    }

    private AdUsesTracker GetAdUsesTracker(QuestData data, AdSource adSource)
    {
        // Ad trackers are not tied to a map. The icon is chosen per ad source, while the
        // background is the default quest colour shared by all ad quests.
        return new AdUsesTracker(
            data,
            GetPlacementModel(adSource),
            ResourcesDatabase<AdPlacementIconDatabase>.Instance.GetIcon(adSource),
            ResourcesDatabase<QuestIconDatabase>.Instance.DefaultIconBackgroundColor);
    }

    private IMapAttractionModel GetAttractionModel(MapId mapId, WorkstationId workstationId)
    {
        // For the map in play, the tracker gets the attraction instances of the active map from
        // the map manager. Other maps fall back to a viewless model from MapModelFactory.
        if (GameSession.Current.ActiveMapId == mapId)
        {
            // FirstOrDefault yields null when no attraction has this workstation id, and
            // GetIncomeLevelTracker treats that like a missing map.
            return GameContext.Current.MapManager.ActiveMap.Attractions.FirstOrDefault(x => x.Id == workstationId);
        }

        var map = MapModelFactory.GetViewlessModel(mapId);
        // When no viewless model is available for the map, the result is null and no attraction is
        // searched.
        if (map == null) return null;
        return map.Attractions.FirstOrDefault(x => x.Id == workstationId);
    }

    private IMapEntranceModel GetEntranceModel(MapId mapId)
    {
        if (GameSession.Current.ActiveMapId == mapId)
        {
            return GameContext.Current.MapManager.ActiveMap.Entrance;
        }
        // The null-conditional gives null instead of throwing when there is no viewless model for
        // the map.
        return MapModelFactory.GetViewlessModel(mapId)?.Entrance;
    }

    private IManagementCenterModel GetManagementCenterModel()
    {
        return GameContext.Current.MapManager.ManagementCenter;
    }

    private IAdPlacementModel GetPlacementModel(AdSource source)
    {
        // Whatever the ad placements manager returns for this source goes to the tracker
        // unchecked.
        return GameContext.Current.AdPlacementsManager.GetPlacementModel(source);
    }
}
