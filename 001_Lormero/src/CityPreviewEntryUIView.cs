/*
 * Plain setters for one stadium entry's icon, icon background colour, title and description. It
 * keeps no state of its own and raises no events.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stadium row in a city's preview.
/// </summary>
public class CityPreviewEntryUIView : MonoBehaviour
{
    [SerializeField] private Image icon;
    [SerializeField] private Image iconBackground;
    [SerializeField] private TextMeshProUGUI title;
    [SerializeField] private TextMeshProUGUI description;

    public void SetIcon(Sprite sprite) => icon.sprite = sprite;
    public void SetIconBackgroundColor(Color color) => iconBackground.color = color;
    public void SetAttractionTitle(string text) => title.text = text;
    public void SetAttractionDescription(string text) => description.text = text;
}
