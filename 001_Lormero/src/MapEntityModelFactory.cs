/*
 * Builds the entrance model and the attraction models for a map. It takes balance, wallets and the
 * coroutine runner from the current game session and combines them with the game data and
 * modifiers that the caller passes in. The entrance's timed boost comes from the round-time boost,
 * and an attraction's comes from the income boost.
 */
using System;
using System.Linq;

public class MapEntityModelFactory : IMapEntityModelFactory
{
    private static MapEntityModelFactory _instance;

    /// <summary>
    /// Created on first read and reused afterwards.
    /// </summary>
    public static MapEntityModelFactory Instance => _instance ?? (_instance = new MapEntityModelFactory());

    public EntranceQueueFactory EntranceQueueFactory => global::EntranceQueueFactory.Instance;

    public MapEntranceModel CreateEntrance(
        MapId mapId,
        GuestGeneratorModel guestGenerator,
        GameContextData gameData,
        MapModifiers modifiers,
        ICurrencyGenerationInfo productionInfo)
    {
        var entranceBalance = GameSession.Current.Balance.GetMap(mapId).Entrance;
        ISoftCurrencyWalletModel softCurrencyWallet = GameSession.Current.Player.WalletsManager.GetSoftCurrencyWallet(mapId);
        CoroutineRunner coroutineRunner = GameSession.Current.CoroutineRunner;
        // The same EntranceQueueFactory instance goes to both the entrance model and its
        // production stats.
        var workstationTimedBoostHandler = new WorkstationTimedBoostHandler(modifiers.RoundTimeBoost, mapId, WorkstationId.Entrance);
        return new MapEntranceModel(mapId, gameData.Entrance, entranceBalance, softCurrencyWallet, coroutineRunner, workstationTimedBoostHandler, EntranceQueueFactory, new MapEntranceProductionStats(mapId, gameData.Entrance, entranceBalance, productionInfo, EntranceQueueFactory, guestGenerator, modifiers.EpicUpgradeModifiers), TimeProvider.Instance);
    }

    public IMapAttractionModel Create(
        MapId mapId,
        GeneralGameSettingsData gameSettingsData,
        GameContextData gameData,
        WorkstationId workstationId,
        MapModifiers modifiers)
    {
        // The entrance has its own path through CreateEntrance, so asking for it here throws.
        if (workstationId == WorkstationId.Entrance)
        {
            throw new ArgumentException("Invalid workstation id.");
        }

        var workstationBalance = GameSession.Current.Balance.GetWorkstationBalance(mapId, workstationId);
        // First throws InvalidOperationException when gameData holds no attraction with this id.
        var attractionData = gameData.Attractions.First(x => x.Id == workstationId);

        // Each attraction gets a fresh queue with the configured entity radius and its own exit
        // line.
        return new MapAttractionModel(
            mapId,
            gameSettingsData,
            gameData,
            attractionData,
            workstationBalance,
            GameSession.Current.Player.WalletsManager,
            GameSession.Current.CoroutineRunner,
            new QueueModel<IGuestModel>(Settings.AttractionSettings.QUEUE_ENTITY_RADIUS),
            new ExitLineModel(),
            modifiers, 
            AnalyticsManager.Instance,
            new MapAttractionProductionStats(
                mapId,
                attractionData,
                workstationBalance, new WorkstationTimedBoostHandler(modifiers.IncomeBoost, mapId, workstationId),
                modifiers.EpicUpgradeModifiers));
    }
}
