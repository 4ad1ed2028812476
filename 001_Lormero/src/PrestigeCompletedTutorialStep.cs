/*
 * Shows one companion speech once the player is on Map1 and any running prestige animation has
 * finished; the speech's end callback ends the step. The start hook calls OnInitializationComplete
 * directly. When the current map is not Map1, that method re-attaches itself to the map manager's
 * initialization event so it checks again later. When a prestige animation is running, it waits
 * for the animation-complete event instead of speaking at once. OnLeave detaches both handlers.
 */
using Zaldetro.MonoBehaviour;
using Zaldetro.Utils;
using UnityEngine;

public class PrestigeCompletedTutorialStep : GameContextTutorialStep
{
    readonly LocalizedText Speech = new LocalizedText("Main/tutorial_prestigecompleted_1");

    TutorialCompanion companion;

    MapManager MapManager => GameSession.ActiveContext.MapManager;

    PrestigeAnimationManager PrestigeAnimationManager => MapManager.PrestigeAnimationManager;

    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();

        OnInitializationComplete();
    }

    void OnInitializationComplete()
    {
        MapManager mapManager = GameSession.ActiveContext.MapManager;
        // Detaching first keeps the handler attached at most once, even though the else branch
        // below adds it back.
        mapManager.OnInitializationComplete -= OnInitializationComplete;

        if (mapManager.ManagementCenter.CurrentMap == MapId.Map1)
        {
            if (PrestigeAnimationManager.Running)
            {
                PrestigeAnimationManager.OnPrestigeAnimationComplete += OnPrestigeAnimationComplete;
            }
            else
            {
                ShowSpeech();
            }
        }
        else
        {
            mapManager.OnInitializationComplete += OnInitializationComplete;
        }
    }

    void OnPrestigeAnimationComplete()
    {
        PrestigeAnimationManager.OnPrestigeAnimationComplete -= OnPrestigeAnimationComplete;
        ShowSpeech();
    }

    void ShowSpeech()
    {
        CompanionManager.TryGetInstance(this, out companion);
        companion.ShowBig(StepId, Speech, End, true);
        Debug.Log("dbg-------PrestigeCompleted--------");
    }

    public override void OnLeave()
    {
        MapManager.OnInitializationComplete -= OnInitializationComplete;
        PrestigeAnimationManager.OnPrestigeAnimationComplete -= OnPrestigeAnimationComplete;
        base.OnLeave();
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.TutorialSecondCityVisited();
    }
}
