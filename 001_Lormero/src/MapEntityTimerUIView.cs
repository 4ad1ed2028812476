/*
 * Shows a world-space timer whose fill follows a ratio. It switches fill and background colours
 * between default and express rounds, and runs a particle effect only for express rounds.
 * Disposing destroys the timer's game object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(WorldSpaceUI))]
public class MapEntityTimerUIView : MonoBehaviour, ICoroutineRunner, System.IDisposable
{
    [SerializeField] private Image timerFill;
    [SerializeField] private Image timerBackground;
    [SerializeField] private ParticleSystem particles;

    [SerializeField] private Color defaultColor;
    [SerializeField] private Color expressRoundsColor;
    [SerializeField] private Color defaultBackgroundColor;
    [SerializeField] private Color expressRoundsBackgroundColor;


    public void ShowTimer() => gameObject.SetActive(true);
    public void HideTimer() => gameObject.SetActive(false);
    /// <summary>
    /// The ratio is used directly as the image fill amount, so 0.25 shows a quarter-filled timer.
    /// </summary>
    public void SetTimerRatio(float ratio) => timerFill.fillAmount = ratio;

    public void SetAsExpressRound()
    {
        timerFill.color = expressRoundsColor;
        timerBackground.color = expressRoundsBackgroundColor;

        particles.SetActive(true);

        // The check stops repeated calls from restarting particles that are already playing.
        if (!particles.isPlaying)
            particles.Play();
    }

    public void SetAsDefaultRound()
    {
        timerFill.color = defaultColor;
        timerBackground.color = defaultBackgroundColor;

        particles.SetActive(false);
    }

    public void Dispose()
    {
        // Unity's overloaded equality treats a destroyed object as null, so calling Dispose again
        // after destruction does nothing.
        if (this != null)
            Destroy(gameObject);
    }
}
