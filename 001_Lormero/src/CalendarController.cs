/*
 * Shows the reward feedback for each event the calendar model triggers. If the event is on another
 * map, the screen fades to black, the game switches to that map, and the feedback waits until the
 * new context finishes initializing.
 */
using System;

public class CalendarController : IDisposable
{
    private readonly CalendarModel model;
    private readonly IEarnItemFeedback earnItemFeedback;

    private ICalendarEventModel pendingEventModel;

    public CalendarController(CalendarModel model, IEarnItemFeedback earnItemFeedback)
    {
        this.model = model;
        this.earnItemFeedback = earnItemFeedback;

        this.model.OnEventTriggered += OnEventTriggered;
    }

    private void OnEventTriggered(ICalendarEventModel eventModel)
    {
        if (GameContext.Current.Id != eventModel.MapId)
        {
            GameSession.Current.UIManager.SceneTransitions.FadeToBlackSceneTransition.FadeIn(() => {
                pendingEventModel = eventModel;
                GameContext.OnGameContextInitialized += OnRewardPending;
                GameSession.Current.ChangeGameContext(eventModel.MapId);
            });
            return;
        }

        earnItemFeedback.Show(eventModel);
    }

    private void OnRewardPending()
    {
        // Unsubscribing first makes this handler run only once, so later context initializations
        // do not show the same reward again.
        GameContext.OnGameContextInitialized -= OnRewardPending;
        earnItemFeedback.Show(pendingEventModel);
    }

    public void Dispose()
    {
        model.OnEventTriggered -= OnEventTriggered;
    }
}
