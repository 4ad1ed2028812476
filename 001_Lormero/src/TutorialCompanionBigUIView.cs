/*
 * Large companion view that adds a title. The title is filled from the speech's Title after the
 * base update has run.
 */
using TMPro;
using UnityEngine;

public class TutorialCompanionBigUIView : BaseTutorialCompanionUIView
{
    [SerializeField]
    private TextMeshProUGUI title = null;

    public string TitleText
    {
        get => title.text;
        private set => title.text = value;
    }

    public override void UpdateSpeech(CompanionSpeech speech)
    {
        base.UpdateSpeech(speech);
        TitleText = speech.Title;
    }
}
