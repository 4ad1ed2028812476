/*
 * Walks the player through the first guests and the first round of the one built attraction. The
 * camera follows a guest while a temporary speed boost is active. When the round is ready, a
 * round-time boost is added. When the round starts, the speed boost is removed and the camera
 * moves to Workstation1. The first guest interaction plays the second speech. End waits for both
 * the speech and the round end, in either order.
 */
using System;
using System.Linq;
using UnityEngine;

public class FirstGuestsTutorialStep : EssentialTutorialStep
{
    private readonly LocalizedText FirstSpeech = new LocalizedText("Main/tutorial_firstguests_1");
    private readonly LocalizedText SecondSpeech = new LocalizedText("Main/tutorial_firstguests_2");

    /// <summary>
    /// Shared id for the guest-speed and round-time boosts, so each can be cleared by this key.
    /// </summary>
    private const string BOOST_ID = "FirstGuestsTutorialStep_BOOST";

    private TutorialCompanion companion;
    private GuestView guest;
    private IMapAttractionModel attraction;

    /// <summary>
    /// Both flags must be true before End is called; each handler sets its own flag and then checks
    /// both.
    /// </summary>
    private bool speechComplete;
    private bool roundEnded;

    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();

        SetEntitiesClickable(false);

        var camera = GameSession.CameraManager.ActiveCamera;
        // Follows the first GuestView found under the guest container.
        guest = GameSession.ActiveContext.MapManager.GuestViewFactory.GuestContainer.GetComponentInChildren<GuestView>();
        camera.FollowTarget(guest.transform);

        // Single throws unless exactly one attraction on the active map is built.
        attraction = GameSession.ActiveContext.MapManager.ActiveMap.Attractions.Single(x => x.IsEntityBuilt);
        attraction.GuestInteractionManager.OnGuestInteracted += OnGuestInteract;
        attraction.RoundRunner.OnRoundEnded += OnRoundEnded;

        attraction.RoundRunner.OnRoundReadyToStart += OnRoundReadyToStart;
        attraction.RoundRunner.OnRoundStarted += OnRoundStarted;

        // Global guest move-speed boost of 1.5 with a duration argument of 60; it is cleared when
        // the round starts or when the step leaves.
        GameSession.TimedBoostManager.GuestMoveSpeedBoosts.ActivateGlobalBoost(BOOST_ID, 1.5f, 60);

        CompanionManager.TryGetInstance(this, out companion);
        companion.ShowBig(StepId, FirstSpeech);
    }

    private void OnRoundReadyToStart(IRoundRunner runner)
    {
        attraction.RoundRunner.OnRoundReadyToStart -= OnRoundReadyToStart;

        var attractionActiveRoundDuration = GameSession.ActiveContext.MapManager.ActiveMap.Attractions.First(x => x.Id == WorkstationId.Workstation1).RoundDuration;
        const float boostValue = 2;
        // The boost lasts half of Workstation1's round duration. For example, a duration of 20
        // gives a boost of value 2 for 10.
        GameSession.ActiveContext.MapManager.Modifiers.RoundTimeBoost.ActivateLocalBoost(BOOST_ID, boostValue, attractionActiveRoundDuration / 2, MapId.Map0);
    }

    private void OnRoundStarted(IRoundRunner runner, float duration)
    {
        attraction.RoundRunner.OnRoundStarted -= OnRoundStarted;

        GameSession.TimedBoostManager.GuestMoveSpeedBoosts.ClearBoost(BOOST_ID);

        var camera = GameSession.CameraManager.ActiveCamera;
        camera.AnimateToPosition(GameSession.ActiveContext.MapManager.ActiveMapView.Attractions.First(x => x.WorkstationId == WorkstationId.Workstation1).Position);
    }

    private void OnGuestInteract(IGuestInteractable a, GuestInteractionResult result)
    {
        attraction.GuestInteractionManager.OnGuestInteracted -= OnGuestInteract;
        companion.ShowBig(StepId, SecondSpeech, HandleSecondSpeechEnd);
        Zaldetro.Analytics.ZaldetroAnalytics.SetUserGuideByStep("4_1st_watching");
        Debug.Log("dbg----------------------4_1st_watching-------------------");
    }

    private void HandleSecondSpeechEnd()
    {
        speechComplete = true;

        if (speechComplete && roundEnded)
        {
            End();
        }
    }

    private void OnRoundEnded(IRoundRunner runner)
    {
        // The ready-to-start handler is also dropped here, in case the round ends without it
        // having fired.
        attraction.RoundRunner.OnRoundEnded -= OnRoundEnded;
        attraction.RoundRunner.OnRoundReadyToStart -= OnRoundReadyToStart;

        roundEnded = true;

        if (speechComplete && roundEnded)
        {
            End();
        }
    }

    public override void OnLeave()
    {
        base.OnLeave();

        // The speed boost is cleared again in case the step leaves before any round started.
        GameSession.TimedBoostManager.GuestMoveSpeedBoosts.ClearBoost(BOOST_ID);

        // attraction stays null if the step leaves before OnStartInGameContext assigned it.
        if (attraction != null)
        {
            attraction.RoundRunner.OnRoundStarted -= OnRoundStarted;
            attraction.RoundRunner.OnRoundReadyToStart -= OnRoundReadyToStart;

            attraction.RoundRunner.OnRoundEnded -= OnRoundEnded;
            attraction.GuestInteractionManager.OnGuestInteracted -= OnGuestInteract;
        }

        GameSession.CameraManager.EnableDrag();
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.TutorialFirstMatch();
    }
}
