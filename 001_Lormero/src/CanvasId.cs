/// <summary>
/// Names seventeen canvases, from the world and persistent UI layers through item-earned views to
/// the loading and transition screens, valued 0 to 16.
/// </summary>
public enum CanvasId
{
    World,
    PersistentUI,
    PersistentUIOverlays,
    PersistentUIPopups,
    FullscreenUI,
    WorldSpaceUI,
    FullscreenUIOverlays,
    UIParticles,
    PersistentUIOverlayText,
    ItemEarned,
    AdBadges,
    IAPOverlay,
    ItemEarnedCard,
    CloudSaveConflict,
    ItemEarnedParticles,
    LoadingScreen,
    Transition
}
