/*
 * Walks the player through raising the Workstation1 attraction's income to MAX_UPGRADE_LEVEL as a
 * chain of callbacks. The chain runs: first speech, a world-space pointer on the attraction, a
 * screen-space pointer on its income upgrade button, a second speech, then a pointer on the
 * panel's close button whose OnClose ends the step. Each stage unsubscribes the event that
 * triggered it and hides the previous pointer before showing the next. Camera drag, entity clicks,
 * tabs, close buttons, the back button and the other upgrade buttons are restricted along the way,
 * and OnLeave restores them.
 */
using System.Linq;
using Zaldetro.MonoBehaviour;
using Zaldetro.Utils;
using UnityEngine;

public class StadiumUpgradeTutorialStep : EssentialTutorialStep
{
    /// <summary>
    /// Income level that finishes the upgrade stage; at income level 4, one more upgrade reaches 5
    /// and moves on to the second speech.
    /// </summary>
    const int MAX_UPGRADE_LEVEL = 5;

    readonly LocalizedText FirstSpeech = new LocalizedText("Main/tutorial_stadiumupgrade_1");
    readonly LocalizedText SecondSpeech = new LocalizedText("Main/tutorial_stadiumupgrade_2");

    [SerializeField] TutorialWorldSpacePointer tutorialHandWorldSpace;
    [SerializeField] TutorialScreenSpacePointer tutorialHandScreenSpace;

    TutorialCompanion companion;

    MapModel ActiveMap => GameSession.ActiveContext.MapManager.ActiveMap;
    MapView ActiveMapView => GameSession.ActiveContext.MapManager.ActiveMapView;
    MapUIView ActiveMapUIView => GameSession.ActiveContext.MapManager.ActiveMapUIView;

    CloseButton AttractionUICloseButton => ActiveMapUIView.Attractions.Value.CloseButton;
    /// <summary>
    /// Every CloseButton under the attractions UI, used to block or allow all ways of closing the
    /// panel together.
    /// </summary>
    CloseButton[] AllCloseButtons => ActiveMapUIView.Attractions.Value.GetComponentsInChildren<CloseButton>();

    MapAttractionUIView MapAttractionUIView => ActiveMapUIView.Attractions.Value;
    MapAttractionCommonUpgradesUIView AttractionCommonUpgradesUIView =>
        ActiveMapUIView.Attractions.Value.CommonUpgradesTabContents.CurrentAttractionView;

    /// <summary>
    /// Looked up again on each access; LINQ First throws if the map has no attraction with
    /// Workstation1.
    /// </summary>
    MapAttractionView FirstAttractionView =>
        ActiveMapView.Attractions.First(x => x.WorkstationId == WorkstationId.Workstation1);

    IMapAttractionModel FirstAttractionModel =>
        ActiveMap.Attractions.First(x => x.Id == WorkstationId.Workstation1);

    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();

        HidePointers();

        SetCameraDragActive(false);

        CompanionManager.TryGetInstance(this, out companion);
        companion.ShowBig(StepId, FirstSpeech, PointOverStadium, true);
        
        Debug.Log("dbg---------------1-------网球-----------1--------");
    }

    void PointOverStadium()
    {
        CenterCamera(FirstAttractionView.Position, false);

        // Entity clicks are turned off map-wide and then only the first attraction is made
        // interactable, so it is the single tappable target.
        SetEntitiesClickable(false);
        FirstAttractionView.Interactable = true;

        HidePointers();

        tutorialHandWorldSpace.PlacePointer(FirstAttractionView.transform.position);
        tutorialHandWorldSpace.Show();

        FirstAttractionModel.OnInteraction += PointOverUpgradeButton;
    }

    void PointOverUpgradeButton(WorkstationId __)
    {
        MapAttractionUIView.SetTabsInteractable(false);

        FirstAttractionModel.OnInteraction -= PointOverUpgradeButton;

        // Blocking every close button keeps the panel open until the income target is reached.
        AllCloseButtons.ForEach(x => x.Interactable = false);

        HidePointers();

        tutorialHandScreenSpace.PlacePointer(AttractionCommonUpgradesUIView.UpgradeIncomeButton.Button.GetComponent<RectTransform>(),
                                        CanvasId.PersistentUIOverlays);
        tutorialHandScreenSpace.Show();

        Zaldetro.Analytics.ZaldetroAnalytics.SetUserGuideByStep("5_gym_upgrade");
        Debug.Log("dbg----------------------5_gym_upgrade-------------------");
        SetBackButtonInteractable(false);

        // All three upgrade buttons are locked and then only income is unlocked, so the order of
        // these two calls matters.
        SetUpgradesLocked(true);
        AttractionCommonUpgradesUIView.SetIncomeUpgradeButtonLocked(false);

        FirstAttractionModel.OnIncomeUpgrade += HandleIncomeUpgrade;

    }

    void HandleIncomeUpgrade()
    {
        // Runs on every income upgrade; below the threshold nothing happens and the handler stays
        // attached.
        if (FirstAttractionModel.IncomeLevel >= MAX_UPGRADE_LEVEL)
        {
            SetBackButtonInteractable(true);
            FirstAttractionModel.OnIncomeUpgrade -= HandleIncomeUpgrade;
            // Complete marks the step data completed before the second speech, so a later End does
            // not complete it again.
            Complete();
            HidePointers();

            ShowSecondSpeech();
        }
    }

    void ShowSecondSpeech()
    {
        SetBackButtonInteractable(false);
        companion.ShowBig(StepId, SecondSpeech, PointOverCloseButton, true);
    }

    void PointOverCloseButton()
    {
        SetBackButtonInteractable(true);

        AllCloseButtons.ForEach(x => x.Interactable = true);

        tutorialHandScreenSpace.PlacePointerOverBackButton(AttractionUICloseButton.GetComponent<RectTransform>(),
                                                           CanvasId.PersistentUIOverlays);
        tutorialHandScreenSpace.Show();

        ActiveMapUIView.Attractions.Value.OnClose += End;
        Debug.Log("dbg-------sssss---第二次创建田径----");
    }

    /// <summary>
    /// Passing true locks the queue, capacity and income buttons; false unlocks all three.
    /// </summary>
    void SetUpgradesLocked(bool clickable)
    {
        MapAttractionCommonUpgradesUIView view = AttractionCommonUpgradesUIView;
        view.SetQueueUpgradeButtonLocked(clickable);
        view.SetCapacityUpgradeButtonLocked(clickable);
        view.SetIncomeUpgradeButtonLocked(clickable);
    }

    void HidePointers()
    {
        tutorialHandScreenSpace.Hide();
        tutorialHandWorldSpace.Hide();
    }

    public override void OnLeave()
    {
        base.OnLeave();

        SetCameraDragActive(true);
        SetBackButtonInteractable(true);
        SetEntitiesClickable(true);

        FirstAttractionModel.OnInteraction -= PointOverUpgradeButton;
        FirstAttractionModel.OnIncomeUpgrade -= HandleIncomeUpgrade;

        // The attractions UI is only touched if its value already exists, so leaving does not
        // create it just to restore state.
        if (ActiveMapUIView.Attractions.IsValueCreated)
        {
            MapAttractionUIView.SetTabsInteractable(true);

            SetUpgradesLocked(false);

            AllCloseButtons.ForEach(x => x.Interactable = true);

            ActiveMapUIView.Attractions.Value.OnClose -= End;
        }
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.TutorialStadiumUpgrade();
    }
}
