/*
 * Serialized theme for one FullscreenUIColors id. It holds colours for active and inactive tabs,
 * unlocked and locked selections and text, plus a background gradient sprite. Colours default to
 * white and the sprite to null when the asset leaves them unset.
 */
using UnityEngine;

[System.Serializable]
public class FullscreenUIColorDatabaseEntry
{
    [SerializeField]
    private FullscreenUIColors id;

    [SerializeField]
    private Color activeTabColor = Color.white;
    [SerializeField]
    private Color inactiveTabColor = Color.white;
    [SerializeField]
    private Color unlockedSelection = Color.white;
    [SerializeField]
    private Color lockedSelection = Color.white;
    [SerializeField]
    private Color fontColor = Color.white;
    [SerializeField]
    private Sprite backgroundGradient = null;

    public FullscreenUIColors Id => id;
    public Color ActiveTabColor => activeTabColor;
    public Color InactiveTabColor => inactiveTabColor;
    public Color FontColor => fontColor;
    public Color UnlockedSelection => unlockedSelection;
    public Color LockedSelection => lockedSelection;
    public Sprite BackgroundGradient => backgroundGradient;
}
