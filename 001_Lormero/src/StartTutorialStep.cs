/*
 * Opens the tutorial with entity clicks off and guest generation stopped. The first speech leads
 * to a second one, during which two guests are spawned and the camera follows one of them. The
 * step ends when the second speech finishes or when the entrance first reports a consumed guest.
 * OnLeave stops the camera animation and, if a map is active, detaches the entrance handler and
 * restarts guest spawning.
 */
using Zaldetro.MonoBehaviour;
using Zaldetro.Utils;
using UnityEngine;

public class StartTutorialStep : EssentialTutorialStep
{
    readonly LocalizedText FirstSpeech = new LocalizedText("Main/tutorial_start_1");
    readonly LocalizedText SecondSpeech = new LocalizedText("Main/tutorial_start_2");

    TutorialCompanion companion;

    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();
        SetEntitiesClickable(false);

        GameSession.ActiveContext.MapManager.ActiveMap.GuestGenerator.StopGuestGeneration();

        CompanionManager.TryGetInstance(this, out companion);
        companion.ShowBig(StepId, FirstSpeech, () => ShowSecondSpeech(), true);

        GameSession.ActiveContext.MapManager.ActiveMap.Entrance.OnGuestConsumed += OnGuestConsumed;
    }

    void OnGuestConsumed(IEntranceQueueModel _, IGuestModel __)
    {
        GameSession.ActiveContext.MapManager.ActiveMap.Entrance.OnGuestConsumed -= OnGuestConsumed;
        End();
    }

    void ShowSecondSpeech()
    {
        SpawnGuest();
        // One guest is spawned now and a second after a delay of 1 through DelayCall.
        this.DelayCall(1, () => SpawnGuest());

        CameraDrag activeCamera = GameSession.CameraManager.ActiveCamera;
        // The first GuestView under the container is read now, before the delayed second spawn has
        // run.
        GuestView guest = GameSession.ActiveContext.MapManager.GuestViewFactory.GuestContainer
                                     .GetComponentInChildren<GuestView>();
        this.DelayCall((object)null, () => { activeCamera.FollowTarget(guest.transform, 0.3f); });

        companion.ShowBig(StepId, SecondSpeech, End, true);
        
        Zaldetro.Analytics.ZaldetroAnalytics.SetUserGuideByStep("3_1st_checkin");
        Debug.Log("dbg----------------------3_1st_checkin-------------------");
    }

    IGuestModel SpawnGuest()
    {
        var guestGenerator = GameSession.ActiveContext.MapManager.ActiveMap.GuestGenerator;
        // The spawn offset is random within the cube from -1 to 1 on each axis; the boolean result
        // is ignored and whatever guestModel the call outputs is returned.
        guestGenerator.TrySpawnGuest(
            GuestInitializeState.Tutorial,
            RandomUtils.Range(Vector3.one * -1f, Vector3.one),
            out IGuestModel guestModel
        );
        return guestModel;
    }

    public override void OnLeave()
    {
        base.OnLeave();
        GameSession.CameraManager.ActiveCamera.StopAnimating(true);
        if (GameSession.ActiveContext.MapManager.ActiveMap != null)
        {
            GameSession.ActiveContext.MapManager.ActiveMap.Entrance.OnGuestConsumed -= OnGuestConsumed;
            GameSession.ActiveContext.MapManager.ActiveMap.GuestGenerator.StartGuestSpawningRoutine();
        }
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.TutorialStart();
    }
}
