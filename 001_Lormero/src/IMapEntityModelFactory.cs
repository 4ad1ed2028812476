/// <summary>
/// Builds a map's entrance model from its guest generator and production info, and builds an
/// attraction model for each workstation id.
/// </summary>
public interface IMapEntityModelFactory {
    MapEntranceModel CreateEntrance(MapId mapId, GuestGeneratorModel guestGenerator, GameContextData gameData, MapModifiers modifiers, ICurrencyGenerationInfo productionInfo);
    IMapAttractionModel Create(MapId mapId, GeneralGameSettingsData gameSettingsData, GameContextData gameData, WorkstationId workstationId, MapModifiers modifiers);
}
