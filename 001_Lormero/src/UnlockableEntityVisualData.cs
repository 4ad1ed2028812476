/*
 * Presentation adapter for an unlockable entity. Name and description are localized for the
 * entity's map. The locked text is formatted with the minimum prestige. Icons and background color
 * come from a workstation icon entry, looked up once in the constructor from that map's settings.
 */
using UnityEngine;

public class UnlockableEntityVisualData
{
    /// <summary>
    /// {0} is filled with the localized MinimumPrestige in EntityLockedDescription.
    /// </summary>
    private static readonly StaticLocalizedText lockedDescriptionText =
        new StaticLocalizedText("Reach {0} to build this stadium.");

    public readonly IUnlockableEntity Entity;
    private readonly WorkstationIconDatabaseEntry databaseEntry;

    public WorkstationId Id => Entity.Id;
    public string EntityName => Id.ToLocalizedString(Entity.MapId);
    public string EntityDescription => Id.ToDescriptionString(Entity.MapId);
    public string EntityLockedDescription => lockedDescriptionText.Format(Entity.MinimumPrestige.ToLocalizedString());
    public Sprite EntityIcon => databaseEntry.Icon;
    public Sprite EntityLockedIcon => databaseEntry.LockedIcon;
    public Color EntityIconBackgroundColor => databaseEntry.BackgroundColor;


    public UnlockableEntityVisualData(IUnlockableEntity entity)
    {
        Entity = entity;

        databaseEntry = MapSettings.Load(entity.MapId).WorkstationIcons.GetById(Id);
    }
}
