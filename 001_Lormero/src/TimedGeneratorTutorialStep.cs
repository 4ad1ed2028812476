/*
 * Points the player at the map's first timed generator and ends when its reward is collected. The
 * first speech's end shows the second speech, moves the camera to the generator, enables its
 * reward and places a world pointer above it. OnLeave detaches the reward handler and starts every
 * timed generator, tolerating a missing context, map manager, map or list.
 */
using Zaldetro.MonoBehaviour;
using Zaldetro.Utils;
using UnityEngine;

public class TimedGeneratorTutorialStep : EssentialTutorialStep
{
    readonly LocalizedText FirstSpeech = new LocalizedText("Main/tutorial_timedgenerator_1");
    readonly LocalizedText SecondSpeech = new LocalizedText("Main/tutorial_timedgenerator_2");

    [SerializeField] TutorialWorldSpacePointer pointer;

    TutorialCompanion companion;
    TimedGeneratorModel timedGenerator;

    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();

        pointer.SetActive(false);

        CompanionManager.TryGetInstance(this, out companion);
        companion.ShowBig(StepId, FirstSpeech, ShowSecondSpeech, true);

        // Complete runs as soon as the step starts, so the step counts as completed even if it is
        // left before any reward is collected.
        Complete();
    }

    void ShowSecondSpeech()
    {
        // The model and view lists are both read at index 0 and assumed to refer to the same
        // generator.
        timedGenerator = GameSession.ActiveContext.MapManager.ActiveMap.TimedGenerators[0];
        TimedGeneratorView timedGeneratorView =
            GameSession.ActiveContext.MapManager.ActiveMapView.TimedGenerators[0];

        GameSession.CameraManager.ActiveCamera.AnimateToPosition(timedGeneratorView.transform.position, true, 0.5f);

        timedGenerator.EnableReward();
        pointer.SetActive(true);
        pointer.PlacePointer(timedGeneratorView.UIPivot.position + Vector3.up * 11);
        timedGenerator.OnRewardCollected += OnRewardCollected;

        companion.ShowBig(StepId, SecondSpeech);
        Zaldetro.Analytics.ZaldetroAnalytics.SetUserGuideByStep("7_bonus_free");
        Debug.Log("dbg----------------------7_bonus_free-------------------");
    }

    void OnRewardCollected(AbsoluteCurrency _)
    {
        timedGenerator.OnRewardCollected -= OnRewardCollected;
        End();
    }

    public override void OnLeave()
    {
        base.OnLeave();

        // timedGenerator stays null if the step is left before the second speech.
        if (timedGenerator != null)
        {
            timedGenerator.OnRewardCollected -= OnRewardCollected;
        }

        GameSession.ActiveContext?.MapManager?.ActiveMap?.TimedGenerators?.ForEach(x => x?.Start(true));
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.TutorialStandReward();
    }
}
