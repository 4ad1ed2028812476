/*
 * Shows progress on a Slider, given either a ratio or a current/goal pair. When changeStates is
 * set, it swaps the fill sprite or color between an in-progress look and a complete look.
 * UpdateSlider decides completeness and calls the virtual SetAsComplete or SetAsInProgress, which
 * subclasses extend.
 */
using UnityEngine;

public class ContinuousFillBarUI : MonoBehaviour
{
    [SerializeField]
    protected UnityEngine.UI.Slider slider;

    [SerializeField]
    private UnityEngine.UI.Image glow;

    [SerializeField]
    private UnityEngine.UI.Image fillRect;

    [SerializeField]
    private FillBarType Type;

    [SerializeField]
    private UnityEngine.Color defaultColor;

    [SerializeField]
    private UnityEngine.Color completeColor;

    [SerializeField]
    private UnityEngine.Sprite progressBarDefault;

    [SerializeField]
    private UnityEngine.Sprite progressBarComplete;

    [SerializeField]
    private bool changeStates;

    protected bool isComplete;

    /// <summary>
    /// Sprite overrides take precedence over the serialized sprites and only show on the next
    /// UpdateSlider call.
    /// </summary>
    private UnityEngine.Sprite defaultSpriteOverride;
    private UnityEngine.Sprite completeSpriteOverride;

    public void UpdateSliderSprite(UnityEngine.Sprite sprite)
    {
        fillRect.sprite = sprite;
    }

    public void UpdateSliderColor(UnityEngine.Color color)
    {
        fillRect.color = color;
    }

    public void UpdateGlowColor(UnityEngine.Color color)
    {
        glow.color = color;
    }

    public void OverrideDefaultSprite(UnityEngine.Sprite sprite)
    {
        defaultSpriteOverride = sprite;
    }

    public void OverrideCompleteSprite(UnityEngine.Sprite sprite)
    {
        completeSpriteOverride = sprite;
    }

    public void UpdateSlider(float ratio)
    {
        // Mathf.Lerp clamps the ratio to 0..1, so on a 0 to 100 slider a ratio of 0.75 gives 75
        // and a ratio of 1.5 gives 100.
        slider.value = Mathf.Lerp(slider.minValue, slider.maxValue, ratio);
        // Compares the normalized ratio with 1, so a full ratio counts as complete whatever the
        // slider range.
        isComplete = ratio >= 1f;

        if (glow != null)
            glow.SetActive(isComplete);

        if (isComplete)
            SetAsComplete();
        else
            SetAsInProgress();
    }

    protected virtual void SetAsComplete()
    {
        if (!changeStates)
            return;

        // Only SpriteSwap and ColorSwap change anything; any other Type leaves the fill as it is.
        switch (Type)
        {
            case FillBarType.SpriteSwap:
                UpdateSliderSprite(completeSpriteOverride ?? progressBarComplete);
                break;
            case FillBarType.ColorSwap:
                UpdateSliderColor(completeColor);
                break;
        }
    }

    protected virtual void SetAsInProgress()
    {
        if (!changeStates)
            return;

        switch (Type)
        {
            case FillBarType.SpriteSwap:
                UpdateSliderSprite(defaultSpriteOverride ?? progressBarDefault);
                break;
            case FillBarType.ColorSwap:
                UpdateSliderColor(defaultColor);
                break;
        }
    }

    public virtual void UpdateSlider(float current, float goal)
    {
        // For example, 3 of 4 gives 0.75. A goal of 0 with a positive current gives an infinite
        // ratio, which fills the bar and counts as complete.
        UpdateSlider(current / goal);
    }
}
