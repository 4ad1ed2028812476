/*
 * Adds a progress label and optional font materials that follow the base fill bar's complete and
 * in-progress states.
 */
using TMPro;
using UnityEngine;

public class TextContinuousFillBarUI : ContinuousFillBarUI
{
	[SerializeField]
	protected TextMeshProUGUI progressText;

	[SerializeField]
    private Material fontDefaultMaterial;

    [SerializeField]
    private Material fontCompleteMaterial;

    public override void UpdateSlider(float current, float goal)
    {
        UpdateSlider(current / goal);
        // Writes the raw values, so 3 and 4 give "3/4", replacing any OverrideText.
        progressText.text = string.Format("{0}/{1}", current, goal);
    }

    public void OverrideText(string textOverride)
    {
        progressText.text = textOverride;
    }

    protected override void SetAsComplete()
    {
        base.SetAsComplete();

        if (fontCompleteMaterial != null)
            GetComponentInChildren<TextMeshProUGUI>().fontMaterial = fontCompleteMaterial;
    }

    protected override void SetAsInProgress()
    {
        base.SetAsInProgress();

        if (fontDefaultMaterial != null)
            GetComponentInChildren<TextMeshProUGUI>().fontMaterial = fontDefaultMaterial;
    }
}
