/*
 * Runs the first tutorial moment. It hides the top bar, the first workstation and its line and
 * grandstand, stops guest generation and shows the privacy consent UI. A coroutine then plays the
 * prestige animation and waits for tracking consent, after which the first speech appears and the
 * consent UI is hidden. The speech's end builds the first workstation with a camera move and build
 * animation, completes the step and shows a second speech whose end ends it. OnLeave brings back
 * the top bar and the camera component.
 */
using System.Collections;
using System.Linq;
using Zaldetro.MonoBehaviour;
using Zaldetro.Utils;
using UnityEngine;

public class WelcomeTutorialStep : EssentialTutorialStep
{
    readonly LocalizedText FirstSpeech = new LocalizedText("Main/tutorial_welcome_1");
    readonly LocalizedText SecondSpeech = new LocalizedText("Main/tutorial_welcome_2");

    TutorialCompanion companion;

    /// <summary>
    /// Looked up on each access; LINQ First throws if no attraction has Workstation1.
    /// </summary>
    MapAttractionView FirstWorkstation =>
        GameSession.ActiveContext.MapManager.ActiveMapView.Attractions.First(x => x.WorkstationId ==
                                                                                  WorkstationId.Workstation1);

    CameraDrag ActiveCamera => GameSession.CameraManager.ActiveCamera;

    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();

        SetEntitiesClickable(false);
        SetFirstWorkstationLineAndGrandstandActive(false);

        GameSession.UIManager.PersistentUI.TopBar.SetActive(false);

        GameSession.ActiveContext.MapManager.ActiveMap.GuestGenerator.StopGuestGeneration();

        FirstWorkstation.Hide();

        // The coroutine runs on this component, so the sequence continues only while this object
        // stays active.
        StartCoroutine(PrestigeAnimation());

        PrivacyConsentUI.Show();
    }

    IEnumerator PrestigeAnimation()
    {
        yield return PrestigeAnimationViewFactory.Create()
                                                 .PlayRoutine(ActiveCamera,
                                                              GameSession.UIManager.FullscreenRaycastBlocker);
        
        ApplicationSession.AppTrackingTransparencyManager.Model.Initialize();
        // The tracking consent model is initialized first, then checked every frame until consent
        // is defined; if it never is, the first speech never appears.
        yield return WaitForATT();
        
        OnPrestigeAnimationEnd();
    }

    IEnumerator WaitForATT()
    {
        yield return new WaitUntil(() => ApplicationSession.AppTrackingTransparencyManager.Model.IsConsentDefined);
    }

    void OnPrestigeAnimationEnd()
    {
        CompanionManager.TryGetInstance(this, out companion);
        companion.ShowBig(StepId, FirstSpeech, ShowSecondSpeech);

        PrivacyConsentUI.Hide();

        Zaldetro.Analytics.ZaldetroAnalytics.StartLevel( "1");
        Zaldetro.Analytics.ZaldetroAnalytics.SetUserLevel(1);
        Zaldetro.Analytics.ZaldetroAnalytics.SetUserGuideByStep("1_game_start");
        Debug.Log("dbg----------------------1_game_start-------------------");
    }

    void ShowSecondSpeech()
    {
        StartCoroutine(BuildFirstWorkstation());
        
        Zaldetro.Analytics.ZaldetroAnalytics.SetUserGuideByStep("2_tennis_complete");
        Debug.Log("dbg----------------------2_tennis_complete-------------------");

    }

    IEnumerator BuildFirstWorkstation()
    {
        yield return ActiveCamera.AnimateToPositionRoutine(FirstWorkstation.Position, null, false, 0.5f);

        FirstWorkstation.Show();
        FirstWorkstation.StopMatchAnimation();

        // The line and grandstand are hidden during the build animation and shown only once it
        // finishes.
        SetFirstWorkstationLineAndGrandstandActive(false);
        yield return FirstWorkstation.PlayBuildAnimation();
        SetFirstWorkstationLineAndGrandstandActive(true);

        FirstWorkstation.PlayMatchAnimation();
        // The step is completed before the second speech, so End will not complete it again.
        Complete();

        companion.ShowBig(StepId, SecondSpeech, End, true);
    }

    void SetFirstWorkstationLineAndGrandstandActive(bool active)
    {
        FirstWorkstation.LineView.SetActive(active);
        FirstWorkstation.Grandstand.SetActive(active);
    }

    public override void OnLeave()
    {
        base.OnLeave();

        GameSession.UIManager.PersistentUI.TopBar.SetActive(true);
        ActiveCamera.enabled = true;
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.TutorialWelcome();
    }
}
