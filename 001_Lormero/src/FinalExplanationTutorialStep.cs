/*
 * Shows one closing speech and ends the step when it is dismissed; on leave it starts the systems
 * held back during the essential tutorial.
 */
using UnityEngine;

public class FinalExplanationTutorialStep : EssentialTutorialStep
{
    private readonly LocalizedText FirstSpeech = new LocalizedText("Main/tutorial_finalexplanation_1");

    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();

        TutorialCompanion companion;
        CompanionManager.TryGetInstance(this, out companion);
        companion.ShowBig(StepId, FirstSpeech, End, true);

        // Marks the step complete as soon as the speech is shown; End comes later, through the
        // speech callback.
        Complete();
    }

    public override void OnLeave()
    {
        base.OnLeave();

        GameSession.ActiveContext.AdPlacementsManager.Initialize();

        // Every timed generator on the active map is started with false.
        GameSession.ActiveContext.MapManager.ActiveMap.TimedGenerators.ForEach(x => x.Start(false));

        GameSession.UIManager.TagManager.SetTagActive(UITagId.EssentialTutorialDisabled, true);
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.TutorialEndCore();
    }
}
