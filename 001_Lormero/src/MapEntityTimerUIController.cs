/*
 * Shows a fill timer over a map entity while its round runner is running. The model's round start
 * and end events show or hide the timer. A per-frame coroutine on the view updates the fill ratio
 * and the express or default look until the round stops. The constructor syncs to the current
 * state, and the model's OnDisposed event tears the controller down.
 */
using System;
using System.Collections;

public class MapEntityTimerUIController : IDisposable
{
    private readonly IRoundRunner model;
    private readonly MapEntityTimerUIView view;
    private readonly UniqueCoroutine timerRoutine;

    public MapEntityTimerUIController(IRoundRunner model, MapEntityTimerUIView view)
    {
        this.model = model;
        this.view = view;
        timerRoutine= new UniqueCoroutine(view);

        model.OnRoundStarted += HandleRoundStart;
        model.OnRoundEnded += HandleRoundEnd;
        model.OnDisposed += Dispose;

        EvaluateTimer();
    }

    /// <summary>
    /// The optional parameters let the constructor call this directly, and also let it subscribe to
    /// OnRoundStarted.
    /// </summary>
    private void HandleRoundStart(IRoundRunner _ = null, float duration = default)
    {
        view.ShowTimer();
        StartTimerRoutine();
    }

    private void HandleRoundEnd(IRoundRunner _ = null)
    {
        view.HideTimer();
    }

    private void EvaluateTimer()
    {
        if (model.IsRunning)
        {
            HandleRoundStart();
        }
        else
        {
            HandleRoundEnd();
        }
    }

    private void StartTimerRoutine()
    {
        timerRoutine.Start(TimerRoutine());
    }

    private IEnumerator TimerRoutine()
    {
        while (model.IsRunning)
        {
            if (model.IsModifierActive)
            {
                view.SetAsExpressRound();
            }
            else
            {
                view.SetAsDefaultRound();
            }

            // The fill grows from 0 to 1 as time passes: with RoundDuration 30 and DurationLeft
            // 12, the ratio is 1 - 0.4 = 0.6.
            view.SetTimerRatio(1 - (model.DurationLeft / model.RoundDuration));

            // Yielding null resumes the loop on the next frame.
            yield return null;
        }

        view.HideTimer();
    }

    public void Dispose()
    {
        model.OnDisposed -= Dispose;
        model.OnRoundStarted -= HandleRoundStart;
        model.OnRoundEnded -= HandleRoundEnd;
        view.Dispose();
    }
}
