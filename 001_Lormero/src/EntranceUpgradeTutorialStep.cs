/*
 * Teaches the entrance upgrade in a fixed chain of callbacks. The first speech leads to
 * PointOverEntrance, and tapping the entrance leads to PointOverUpgradeButton. That method tops up
 * currency and leaves only the round-time upgrade unlocked. Buying it marks the step complete and
 * leads to PointOverCloseButton. Closing the entrance view then ends the step. OnLeave restores
 * camera drag, input and the upgrade locks, and touches the entrance UI only if it was created.
 */
using System.Linq;
using Lormero;
using UnityEngine;

public class EntranceUpgradeTutorialStep : EssentialTutorialStep
{
    private readonly LocalizedText FirstSpeech = new LocalizedText("Main/tutorial_entranceupgrade_1");
    private readonly LocalizedText SecondSpeech = new LocalizedText("Main/tutorial_entranceupgrade_2");

    [SerializeField]
    private TutorialWorldSpacePointer tutorialHandWorldSpace;
    [SerializeField]
    private TutorialScreenSpacePointer tutorialHandScreenSpace;

    private TutorialCompanion companion;

    private MapModel ActiveMap
    {
        get { return GameSession.ActiveContext.MapManager.ActiveMap; }
    }

    private MapView ActiveMapView
    {
        get { return GameSession.ActiveContext.MapManager.ActiveMapView; }
    }

    private MapUIView ActiveMapUIView
    {
        get { return GameSession.ActiveContext.MapManager.ActiveMapUIView; }
    }

    private CloseButton EntranceUICloseButton
    {
        get { return EntranceUIView.CloseButton; }
    }

    private CloseButton[] AllCloseButtons
    {
        get { return EntranceUIView.GetComponentsInChildren<CloseButton>(); }
    }

    private MapEntranceUIView EntranceUIView
    {
        get { return ActiveMapUIView.Entrance.Value; }
    }

    private MapEntranceCommonUpgradeUIView EntranceUICommonUpgradesView
    {
        get { return ActiveMapUIView.Entrance.Value.CommonUpgradesTabContents; }
    }

    private MapEntranceView EntranceView
    {
        get { return ActiveMapView.Entrance; }
    }

    private IMapEntranceModel EntranceModel
    {
        get { return ActiveMap.Entrance; }
    }
    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();

        HidePointers();

        SetCameraDragActive(false);

        CompanionManager.TryGetInstance(this, out companion);
        companion.ShowBig(StepId, FirstSpeech, PointOverEntrance, true);
    }

    private void PointOverEntrance()
    {
        // The camera target comes from the Map0 settings' EntranceCentered interest point,
        // whichever map is active.
        var point = MapSettings.Load(MapId.Map0).CameraPositions.GetByInterestPoint(InterestPoint.EntranceCentered).Position;
        CenterCamera(point, false);

        SetEntitiesClickable(false);
        // Entity clicks are turned off first, so the entrance is left as the only clickable
        // entity.
        EntranceView.Interactable = true;

        HidePointers();
        tutorialHandWorldSpace.PlacePointer(EntranceView.TutorialPointerPivot.position);
        tutorialHandWorldSpace.Show();

        EntranceModel.OnInteraction += PointOverUpgradeButton;
    }

    private void PointOverUpgradeButton(WorkstationId a)
    {
        // The tabs and all close buttons are locked so the player cannot leave the upgrade view
        // before buying.
        EntranceUIView.SetTabsInteractable(false);
        EntranceModel.OnInteraction -= PointOverUpgradeButton;
        AllCloseButtons.ForEach(x => x.Interactable = false);

        HidePointers();

        // Runs before the pointer is shown, so the highlighted upgrade is always affordable.
        EnsureSoftCurrencyForCapacityUpgrade();

        tutorialHandScreenSpace.PlacePointer(EntranceUICommonUpgradesView.UpgradeRoundTimeButton.Button.GetComponent<RectTransform>(), CanvasId.PersistentUIOverlays);
        tutorialHandScreenSpace.Show();
        //6.	升级进场钟
		Zaldetro.Analytics.ZaldetroAnalytics.SetUserGuideByStep("6_entrance_upgrade");
		Debug.Log("dbg----------------------6_entrance_upgrade-------------------");
        SetBackButtonInteractable(false);

        // The order matters: both upgrades are locked first and then the round-time one alone is
        // unlocked, so only that button works.
        SetUpgradesLocked(true);
        EntranceUICommonUpgradesView.SetRoundTimeUpgradeButtonLocked(false);

        EntranceModel.OnRoundTimeUpgrade += HandleRoundTimeUpgrade;
    }

    private void HandleRoundTimeUpgrade()
    {
        EntranceModel.OnRoundTimeUpgrade -= HandleRoundTimeUpgrade;

        // The step counts as complete on the purchase itself, before the second speech and the
        // close.
        Complete();
        HidePointers();

        companion.ShowBig(StepId, SecondSpeech, PointOverCloseButton, true);
    }

    private void PointOverCloseButton()
    {
        // The inputs locked in PointOverUpgradeButton are released here, because the last action
        // asked of the player is closing the view.
        SetBackButtonInteractable(true);

        AllCloseButtons.ForEach(x => x.Interactable = true);

        tutorialHandScreenSpace.PlacePointerOverBackButton(EntranceUICloseButton.GetComponent<RectTransform>(), CanvasId.PersistentUIOverlays);
        tutorialHandScreenSpace.Show();

        EntranceUIView.OnClose += End;
    }

    private void EnsureSoftCurrencyForCapacityUpgrade()
    {
        var wallet = GameSession.Player.WalletsManager.GetSoftCurrencyWallet(GameSession.ActiveContext.Id);
        var upgradeCost = EntranceModel.RoundTimeUpgradeCost;
        // Adds only the shortfall. With a cost of 500 and a balance of 320 it earns 180; with a
        // balance of 700, Max clamps -200 to zero.
        var surplusCash = Mathn.Max(Number.Zero, upgradeCost - wallet.Current);
        wallet.EarnSilent(surplusCash, CurrencyEarnSource.Tutorial);
    }

    private void SetUpgradesLocked(bool locked)
    {
        var commonUpgradesView = EntranceUICommonUpgradesView;

        commonUpgradesView.SetQueueUpgradeButtonLocked(locked);
        commonUpgradesView.SetRoundTimeUpgradeButtonLocked(locked);
    }

    private void HidePointers()
    {
        tutorialHandScreenSpace.Hide();
        tutorialHandWorldSpace.Hide();
    }

    /// <summary>
    /// This can run at any point in the chain, so it removes every handler that might still be
    /// attached.
    /// </summary>
    public override void OnLeave()
    {
        base.OnLeave();

        SetCameraDragActive(true);
        SetBackButtonInteractable(true);
        SetEntitiesClickable(true);
        EntranceModel.OnInteraction -= PointOverUpgradeButton;
        EntranceModel.OnRoundTimeUpgrade -= HandleRoundTimeUpgrade;

        //if we never opened the UI, some things will be null
        if (ActiveMapUIView.Entrance.IsValueCreated)
        {
            // EntranceUIView and AllCloseButtons both read Entrance.Value, so they are only used
            // after IsValueCreated reports that the value exists.
            EntranceUIView.SetTabsInteractable(true);
            SetUpgradesLocked(false);
            AllCloseButtons.ForEach(x => x.Interactable = true);
            EntranceUIView.OnClose -= End;
        }
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.TutorialEntranceUpgrade();
    }
}
