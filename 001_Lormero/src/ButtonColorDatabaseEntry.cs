/*
 * Serialized colour set for one ButtonColors key: background, outline and font colours.
 * ColoredButtonUI copies these onto its background image, outline image and label.
 */
using UnityEngine;

[System.Serializable]
public class ButtonColorDatabaseEntry
{
    [SerializeField]
    private ButtonColors key;
    [SerializeField]
    private Color backgroundColor;
    [SerializeField]
    private Color outlineColor;
    [SerializeField]
    private Color fontColor;

    public ButtonColors Key => key;
    public Color OutlineColor => outlineColor;
    public Color BackgroundColor => backgroundColor;
    public Color FontColor => fontColor;
}
