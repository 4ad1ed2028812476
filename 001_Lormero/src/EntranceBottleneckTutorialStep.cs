/// <summary>
/// Waits for the entrance to report a bottleneck, then listens for clicks on the bottleneck badge;
/// each detection removes and re-adds the handler, so repeated detections leave a single
/// subscription. A click detaches the handler and schedules the companion, which marks the step
/// started and shows the speech. Substep counts the speeches shown: the first sets it to one and
/// the next ends the step, so the step needs two badge clicks. OnLeave detaches from the entrance
/// and, if the badge exists, from the badge.
/// </summary>
public class EntranceBottleneckTutorialStep : DynamicGameContextTutorialStep
{
    private readonly LocalizedText FirstSpeech = new LocalizedText("Main/tutorial_helper_bottleneck_entrance");
    private const int AFTER_FIRST_NOTIFICATION = 1;

    private IMapEntranceModel Entrance => GameSession.ActiveContext.MapManager.ActiveMap.Entrance;

    private EntranceBottleneckBadgeUIView Notification => GameSession.UIManager.PersistentUI.UpperBadgeContainer.GetComponentInChildren<EntranceBottleneckBadgeUIView>(true);

    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();
        Entrance.OnBottleneckDetected += WaitForNotificationClick;
    }

    private void WaitForNotificationClick()
    {
        Notification.OnClick -= HandleNotificationClick;
        Notification.OnClick += HandleNotificationClick;
    }

    private void HandleNotificationClick()
    {
        Notification.OnClick -= HandleNotificationClick;

        CompanionManager.ScheduleExecution(this, OnCompanionReady, holdInstance: false);
    }

    private void OnCompanionReady(TutorialCompanion companion)
    {
        StartStep();
        companion.ShowSmall(StepId, CompanionAnchor.BotLeft, FirstSpeech);

        if (Substep == AFTER_FIRST_NOTIFICATION)
        {
            End();
        }
        else
        {
            Substep = AFTER_FIRST_NOTIFICATION;
        }
    }

    public override void OnLeave()
    {
        base.OnLeave();

        Entrance.OnBottleneckDetected -= WaitForNotificationClick;

        var notif = Notification;

        if (notif != null)
        {
            notif.OnClick -= HandleNotificationClick;
        }
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.EntranceBottleneck();
    }
}
