/*
 * Base for a quest row's visual states. It holds the title, the description, an icon with its
 * background color, and a fill bar whose text SetProgress replaces with the given progress string.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public abstract class QuestUIElementState : MonoBehaviour
{
    [SerializeField] private Image icon;
    [SerializeField] private Image iconBackground;
    [SerializeField] private TextMeshProUGUI titleText;
    [SerializeField] private TextMeshProUGUI descriptionText;
    [SerializeField] private TextContinuousFillBarUI fillBarUI;

    public void Initialize(string title, string description)
    {
        titleText.text = title;
        descriptionText.text = description;
    }

    public void SetProgress(float ratio, string progressText)
    {
        fillBarUI.UpdateSlider(ratio);
        fillBarUI.OverrideText(progressText);
    }

    public void SetIcon(Sprite image, Color backgroundColor)
    {
        icon.sprite = image;
        iconBackground.color = backgroundColor;
    }
}
