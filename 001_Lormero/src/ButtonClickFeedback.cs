/*
 * Plays click feedback on a button: a sound, a pooled visual effect attached to the button, both,
 * or nothing, as ButtonFeedbackOptions selects. Instance builds one shared object on first access
 * from the current session's sound model and the effect factory, and keeps it afterwards.
 */
using System.Collections;
using UnityEngine;

public class ButtonClickFeedback
{
    private static ButtonClickFeedback _instance;

    private readonly ISoundEffectsModel sfx;
    private readonly ButtonClickVisualEffectFactory vfxFactory;

    public static ButtonClickFeedback Instance => _instance ?? (_instance = new ButtonClickFeedback(GameSession.Current.AudioModel.SFX, ButtonClickVisualEffectFactory.Instance));

    public ButtonClickFeedback(ISoundEffectsModel sfx, ButtonClickVisualEffectFactory vfxFactory)
    {
        this.sfx = sfx;
        this.vfxFactory = vfxFactory;
    }

    /// <summary>
    /// The sequence runs on the given behaviour, so Unity stops it if that object is deactivated or
    /// destroyed.
    /// </summary>
    public void PlayButtonClickCoroutine(MonoBehaviour monoBehaviour, ButtonFeedbackOptions options)
    {
        monoBehaviour.StartCoroutine(PlayButtonClick(monoBehaviour, options));
    }


    public IEnumerator PlayButtonClick(MonoBehaviour monoBehaviour, ButtonFeedbackOptions options)
    {
        switch (options)
        {
            case ButtonFeedbackOptions.Sound:
            sfx.PlayButtonClick();
            break;

            case ButtonFeedbackOptions.Visual:
            yield return vfxFactory.GetElement().Play(monoBehaviour.transform);
            break;

            case ButtonFeedbackOptions.All:
            // In the All case the visual effect plays only when the sound call returns true.
            if (sfx.PlayButtonClick()) // Forces SFX to play first
            {
                yield return vfxFactory.GetElement().Play(monoBehaviour.transform);
            }
            break;

            case ButtonFeedbackOptions.None: break;
        }
    }
}
