/*
 * Guides the player to build the Workstation2 attraction once they can afford it.
 * OnStartInGameContext ends the step at once if it is already built. Otherwise it watches the
 * soft-currency wallet and UI closings. OnMoneyChange starts the guidance the first time the
 * balance covers the build cost with no other closeable in the way. Control then runs through
 * ShowManagementCenter, OnManagementCenterClick and OnAttractionBuilt, and OnLeave undoes every
 * subscription and input lock.
 */
using System;
using System.Linq;
using Lormero;
using UnityEngine;
using UnityEngine.UI;

public class BuildSecondStadiumTutorialStep : GameContextTutorialStep
{
    private readonly LocalizedText FirstSpeech = new LocalizedText("Main/tutorial_buildsecondstadium_1");
    private readonly LocalizedText SecondSpeech = new LocalizedText("Main/tutorial_buildsecondstadium_2");

    [SerializeField]
    private TutorialWorldSpacePointer worldPointer;
    [SerializeField]
    private TutorialScreenSpacePointer screenPointer;

    private TutorialCompanion companion;

    /// <summary>
    /// The Workstation2 entry from the active map's available attractions; it is set in
    /// OnStartInGameContext and read by every later handler.
    /// </summary>
    private IMapAttractionModel attraction;

    private ISoftCurrencyWalletModel wallet;

    private ManagementCenterModel ManagementCenterModel
    {
        get { return GameSession.ActiveContext.MapManager.ManagementCenter; }
    }

    private ManagementCenterUIView ManagementCenterUIView
    {
        get { return GameSession.UIManager.PersistentUI.GetComponentInChildren<ManagementCenterUIView>(true); }
    }

    private CloseButton[] ManagementCenterUICloseButtons
    {
        get { return ManagementCenterUIView.GetComponentsInChildren<CloseButton>(true); }
    }


    public override void OnStart()
    {
        worldPointer.Hide();
        screenPointer.Hide();

        base.OnStart();
    }


    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();

        // First throws if the active map offers no Workstation2 attraction.
        attraction = GameSession.ActiveContext.MapManager.ActiveMap.AvailableAttractions.First(x => x.Id == WorkstationId.Workstation2);

        if (attraction.IsEntityBuilt)
        {
            End();
            return;
        }

        wallet = GameSession.Player.WalletsManager.GetSoftCurrencyWallet(GameSession.ActiveContext.Id);
        wallet.OnChange += OnMoneyChange;

        // If the money arrives while another closeable is open, this lets the check run again when
        // that UI closes.
        GameSession.UIManager.Closeables.OnClosed += HandleUIClosed;

        SetHardCurrencyShopButtonInteractable(false);

        // Checks the current balance once, so a player who can already afford the build does not
        // have to wait for a wallet change.
        OnMoneyChange(wallet.Current);
    }

    private void HandleUIClosed()
    {
        OnMoneyChange(wallet.Current);
    }

    /// <summary>
    /// Worked cases for a build cost of 100. A balance of 80 returns. A balance of 120 with the
    /// management center open goes straight to the build button. A balance of 120 with another
    /// closeable open waits. A balance of 120 with nothing open starts from the map.
    /// </summary>
    private void OnMoneyChange(Number finalValue)
    {
        if (finalValue < attraction.BuildCost)
        {
            return;
        }

        if (ManagementCenterUIView != null && ManagementCenterUIView.IsOpen)
        {
            // Both handlers are dropped before the speech, so the guidance starts at most once
            // whichever branch runs.
            wallet.OnChange -= OnMoneyChange;
            GameSession.UIManager.Closeables.OnClosed -= HandleUIClosed;

            GameSession.ActiveContext.IdleReward.OnIdleRewardReady += HandleIdleReward;

            CompanionManager.TryGetInstance(this, out companion);
            companion.ShowBig(StepId, FirstSpeech, OnManagementCenterClick);

            return;
        }

        if (!GameSession.UIManager.Closeables.AnyCloseableOpen)
        {
            wallet.OnChange -= OnMoneyChange;
            GameSession.UIManager.Closeables.OnClosed -= HandleUIClosed;

            GameSession.ActiveContext.IdleReward.OnIdleRewardReady += HandleIdleReward;

            CompanionManager.TryGetInstance(this, out companion);
            companion.ShowBig(StepId, FirstSpeech, ShowManagementCenter);
        }
    }

    /// <summary>
    /// Applies the first idle reward that becomes ready during the guidance, then unsubscribes.
    /// </summary>
    private void HandleIdleReward(Number reward, TimeSpan idleTime)
    {
        GameSession.ActiveContext.IdleReward.OnIdleRewardReady -= HandleIdleReward;
        GameSession.ActiveContext.IdleReward.ApplyIdleReward(IdleRewardSource.None, true);
    }

    private void ShowManagementCenter()
    {
        SetEntitiesClickable(false);

        var managementCenter = GameSession.ActiveContext.MapManager.ActiveMapView.ManagementCenter;
        managementCenter.Interactable = true;

        GameSession.CameraManager.ActiveCamera.AnimateToPosition(GameSession.ActiveContext.MapManager.ActiveMapView.ManagementCenter.Position);

        worldPointer.PlacePointer(managementCenter.TutorialPointerPivot.position);
        worldPointer.Show();

        ManagementCenterModel.OnManagementCenterInteraction += OnManagementCenterClick;
    }

    /// <summary>
    /// Reached either from the speech callback, when the view was already open, or from the model's
    /// interaction event; in the first case the unsubscribe does nothing.
    /// </summary>
    private void OnManagementCenterClick()
    {
        ManagementCenterModel.OnManagementCenterInteraction -= OnManagementCenterClick;

        ManagementCenterUICloseButtons.ForEach(x => x.Interactable = false);
        SetBackButtonInteractable(false);
        worldPointer.Hide();
        SetTabsInteractable(false);

        this.DelayCall(null, () => ManagementCenterUIView.GetComponentInChildren<ScrollRect>(true).enabled = false);

        // Points at the button of the build-tab entry whose VisualEntity.Id matches the
        // attraction; First throws if no entry matches.
        var builtWorkstationButton = ManagementCenterUIView.BuildTab.UnlockableUIs.First(x => x.VisualEntity.Id == attraction.Id).GetComponentInChildren<Button>().GetComponent<RectTransform>();
        screenPointer.PlacePointer(builtWorkstationButton, CanvasId.PersistentUIOverlays);
        screenPointer.Show();

        attraction.OnAttractionBuilt += OnAttractionBuilt;
    }

    /// <summary>
    /// Reverses the locks from OnManagementCenterClick and closes the view; the back button and
    /// entity clicks come back in OnLeave.
    /// </summary>
    private void OnAttractionBuilt()
    {
        attraction.OnAttractionBuilt -= OnAttractionBuilt;

        Complete();

        screenPointer.Hide();

        ManagementCenterUICloseButtons.ForEach(x => x.Interactable = true);
        SetTabsInteractable(true);

        ManagementCenterUIView.GetComponentInChildren<ScrollRect>(true).enabled = true;
        ManagementCenterUIView.Close();

        companion.ShowBig(StepId, SecondSpeech, End);
        Zaldetro.Analytics.ZaldetroAnalytics.SetUserGuideByStep("9_athletics_click");
        Debug.Log("dbg----------------------9_athletics_click-------------------");
    }

    private void SetTabsInteractable(bool interactable)
    {
        foreach (var tab in ManagementCenterUIView.GetComponentsInChildren<TabButtonUI>())
        {
            tab.Interactable = interactable;
        }
    }

    public override void OnLeave()
    {
        base.OnLeave();

        SetBackButtonInteractable(true);
        SetEntitiesClickable(true);
        SetHardCurrencyShopButtonInteractable(true);

        attraction.OnAttractionBuilt -= OnAttractionBuilt;

        ManagementCenterModel.OnManagementCenterInteraction -= OnManagementCenterClick;

        GameSession.ActiveContext.IdleReward.OnIdleRewardReady -= HandleIdleReward;
        GameSession.UIManager.Closeables.OnClosed -= HandleUIClosed;

        // wallet is still null if OnStartInGameContext ended early because the attraction was
        // already built.
        if (wallet != null)
        {
            wallet.OnChange -= OnMoneyChange;
        }

        GameSession.CameraManager.EnableDrag();
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.TutorialSecondStadiumBuilt();
    }
}
