/*
 * Runs once the tutorial schedule is over: unlocks the shop button, shows a tutorial category with
 * a free hard currency reward, then guides the player to close the shop, open the first attraction
 * and buy its first epic upgrade. Progress is kept in Substep, which guards the two one-time
 * analytics events and, once the reward is earned, lets a restart jump straight to the attraction
 * part. Each hand-over places a screen or world pointer and narrows what is interactable, and
 * OnLeave restores every interactable, the shop contents, the button lock and all listeners.
 */
using UnityEngine;
using System.Linq;

public class ShopEpicUpgradeTutorialStep : DynamicGameContextTutorialStep
{
    [SerializeField]
    private TutorialWorldSpacePointer tutorialHandWorldSpace;

    [SerializeField]
    private TutorialScreenSpacePointer tutorialHandScreenSpace;

    private readonly LocalizedText firstSpeech = new LocalizedText("Main/tutorial_helper_shop");
    private readonly LocalizedText secondSpeech = new LocalizedText("Main/tutorial_helper_epic_upgrades");
    private readonly LocalizedText lockedSpeech = new LocalizedText("Main/tutorial_helper_locked_generic");

    /// <summary>
    /// Instantiated from a Resources prefab on each shop button click and destroyed by RestoreShop.
    /// </summary>
    private TutorialHardCurrencyIAPCategory tutorialCategory;

    private AbsoluteCurrency FreeReward;
    /// <summary>
    /// Substep values rise in order: below 1 before any progress, 1 after the first sports event
    /// analytics, 2 after the shop analytics, 3 after the free reward was earned.
    /// </summary>
    private const int AFTER_SCHEDULE_END_ANALYTICS = 1;
    private const int AFTER_SHOP_START_ANALYTICS = 2;
    private const int AFTER_REWARD = 3;

    /// <summary>
    /// A missing active schedule counts as a tutorial one, so the step keeps waiting until a
    /// non-tutorial schedule is active.
    /// </summary>
    private bool IsTutorialSchedule => GameContext.Current.CalendarManager.Model.ActiveSchedule?.IsTutorial ?? true;

    private MapView ActiveMapView => GameSession.ActiveContext.MapManager.ActiveMapView;

    private MapUIView ActiveMapUIView => GameSession.ActiveContext.MapManager.ActiveMapUIView;

    private IManagementCenterModel ManagementCenter => GameContext.Current.MapManager.ManagementCenter;

    /// <summary>
    /// The first epic upgrade element of the first attraction UI found; null when there is no map
    /// UI or attraction UI.
    /// </summary>
    private EpicUpgradeUIElement EpicUpgradeEntry => FirstAttractionUIView?.EpicUpgrades.UpgradeUIs.First();

    private MapAttractionUIView FirstAttractionUIView => ActiveMapUIView?.GetComponentInChildren<MapAttractionUIView>(true);

    private ShopUIView ShopUI => GameSession.UIManager.PersistentUI.FullScreenUIContainer.GetComponentInChildren<ShopUIView>(true);

    private CloseButton ShopUICloseButton => ShopUI?.CloseButton;

    private CloseButton[] AllShopCloseButtons => ShopUI?.GetComponentsInChildren<CloseButton>(true);

    private CloseButton[] AllAttractionCloseButtons => FirstAttractionUIView?.GetComponentsInChildren<CloseButton>(true);

    /// <summary>
    /// The attraction whose WorkstationId is Workstation1 on the active map.
    /// </summary>
    private MapAttractionView FirstAttractionView => ActiveMapView?.Attractions.First(x => x.WorkstationId == WorkstationId.Workstation1);

    private OpenShopButton ShopButton => GameSession.UIManager.PersistentUI.OpenShopButton;

    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();
        HidePointers();
        LockFeature();

        // Once the reward was earned, a restart skips the shop part and goes straight to pointing
        // at the first attraction.
        if (Substep == AFTER_REWARD)
        {
            UnlockFeature();
            HandOverTennisStadium();
            return;
        }

        if (!IsTutorialSchedule)
        {
            OnStepStart();
            return;
        }

        GameContext.Current.CalendarManager.Model.OnActiveScheduleChange += HandleScheduleChange;
    }

    private void HandleScheduleChange()
    {
        if (IsTutorialSchedule)
        {
            return;
        }

        GameContext.Current.CalendarManager.Model.OnActiveScheduleChange -= HandleScheduleChange;
        OnStepStart();
    }

    private void SendAnalyticsFirstSportsEventEnd()
    {
        AnalyticsManager.Instance.FirstSportsEventEnd();
    }

    private void SendAnalyticsShopEpicBegin()
    {
        AnalyticsManager.Instance.ShopEpicBegin();
    }

    private void OnStepStart()
    {
        StartStep();
        UnlockFeature();

        // The Substep guard sends the first sports event end event only once, even if the step
        // starts again.
        if (Substep < AFTER_SCHEDULE_END_ANALYTICS)
        {
            SendAnalyticsFirstSportsEventEnd();
            Substep = AFTER_SCHEDULE_END_ANALYTICS;
        }

        SetHardCurrencyShopButtonInteractable(false);
        // The free reward is 25 hard currency, which is also the text shown on the tutorial
        // category.
        FreeReward = new AbsoluteCurrency(global::GameSession.Current.Player.WalletsManager, 25, CurrencyType.Hard, MapId.Invalid);
        ShopButton.OnClick += OnShopButtonClick;
    }

    private void OnShopButtonClick()
    {
        // Same guard as above: the shop begin event is sent at most once, moving Substep from 1 to
        // 2.
        if (Substep < AFTER_SHOP_START_ANALYTICS)
        {
            SendAnalyticsShopEpicBegin();
            Substep = AFTER_SHOP_START_ANALYTICS;
        }

        SetupShopCategory();
        SetShopInteractable(false);
        ShopUI.GetComponentInChildren<HardCurrencyIAPCategory>(true).SetActive(false);
        CompanionManager.ScheduleExecution(this, OnShopCompanionAvailable);
    }

    private void OnShopCompanionAvailable(TutorialCompanion companion)
    {
        companion.ShowSmall(StepId, CompanionAnchor.BotLeft, firstSpeech, HandOverFreeIAP);
    }

    private void HandOverFreeIAP()
    {
        // The pointer targets the free IAP view inside the tutorial category, on the popups
        // canvas.
        tutorialHandScreenSpace.PlacePointer(tutorialCategory.GetComponentInChildren<FreeHardCurrencyIAPView>(true).GetComponent<RectTransform>(), CanvasId.PersistentUIPopups);
        tutorialHandScreenSpace.Show();
    }

    private void OnIAPPurchase()
    {
        tutorialCategory.OnClick -= OnIAPPurchase;
        HidePointers();
        // The step credits the reward itself with the tutorial earn source; the handler is
        // detached and the category disabled so it is not claimed again.
        FreeReward.Earn(CurrencyEarnSource.Tutorial);

        GameSession.UIManager.ItemEarnedFeedback.Show(CurrencyInfo.FromAbsoluteCurrency(FreeReward));

        tutorialCategory.Interactable = false;

        // Set before the hand-over, so a restart from here resumes at the attraction part.
        Substep = AFTER_REWARD;
        HandOverCloseShopButton();
    }

    private void HandOverCloseShopButton()
    {
        // Close buttons were disabled by SetShopInteractable(false) on the shop click, so they are
        // enabled again before pointing at the close button.
        foreach (var c in AllShopCloseButtons)
        {
            c.Interactable = true;
        }

        tutorialHandScreenSpace.PlacePointerOverBackButton(ShopUICloseButton.GetComponent<RectTransform>(), CanvasId.PersistentUIOverlays);
        tutorialHandScreenSpace.Show();
        SetShopInteractable(true);
        // Closing the shop moves on to the attraction; the handler detaches itself there.
        ShopUI.OnClose += HandOverTennisStadium;
    }

    private void HandOverTennisStadium()
    {
        var shop = ShopUI;

        if (shop != null)
        {
            shop.OnClose -= HandOverTennisStadium;
            // On a restart with Substep 3 the shop may not exist, so the restore runs only when it
            // does.
            RestoreShop();
        }

        HidePointers();
        // Everything except the first attraction is locked, so tapping it is the one open action;
        // the camera centers on it without re-enabling drag.
        SetHardCurrencyShopButtonInteractable(false);
        SetManagementCenterBuildNotificationInteractable(false);
        SetWorldInteractable(false);
        SetBottomBarInteractable(false);
        FirstAttractionView.Interactable = true;
        CenterCamera(FirstAttractionView.Position, enableDragOnEnd: false);
        tutorialHandWorldSpace.PlacePointer(FirstAttractionView.Position);
        tutorialHandWorldSpace.Show();

        // The badge can come back whenever a new unlockable entity becomes available, so it is
        // disabled again on each such event until the attraction is opened.
        ManagementCenter.OnUnlockableEntityAvailable += HideManagementCenterBuildBadge;
        FirstAttractionView.OnClick += HandleAttractionViewOpen;
    }

    private void HideManagementCenterBuildBadge(bool a)
    {
        SetManagementCenterBuildNotificationInteractable(false);
    }

    private void HandleAttractionViewOpen()
    {
        ManagementCenter.OnUnlockableEntityAvailable -= HideManagementCenterBuildBadge;
        FirstAttractionView.OnClick -= HandleAttractionViewOpen;

        HidePointers();
        SetWorldInteractable(true);
        // Inside the attraction screen only the epic upgrade entry stays usable: tabs, arrows,
        // upgrade buttons, close buttons and the back button are locked.
        SetAttractionUIInteractable(false);
        EpicUpgradeEntry.Interactable = true;

        CompanionManager.ScheduleExecution(this, OnEpicCompanionAvailable);
    }

    private void OnEpicCompanionAvailable(TutorialCompanion companion)
    {
        companion.ShowSmall(StepId, CompanionAnchor.BotLeft, secondSpeech, HandOverEpicUpgrade);
        Zaldetro.Analytics.ZaldetroAnalytics.SetUserGuideByStep("11_golden_ticket");
        Debug.Log("tut----------------------11_golden_ticket-------------------");
    }

    private void HandOverEpicUpgrade()
    {
        var upgradeElement = EpicUpgradeEntry;
        RectTransform tutorialTarget = upgradeElement.Button.GetComponent<RectTransform>();
        tutorialHandScreenSpace.PlacePointer(tutorialTarget, CanvasId.PersistentUIPopups);
        tutorialHandScreenSpace.Show();

        upgradeElement.Interactable = true;

        upgradeElement.OnClick += OnEpicUpgradeClick;
    }

    private void OnEpicUpgradeClick(int id)
    {
        EpicUpgradeEntry.OnClick -= OnEpicUpgradeClick;
        // Closes the confirmation popup under the popups container and buys the entry's upgrade
        // through the epic upgrades model before ending the step.
        GameSession.Current.UIManager.PersistentUI.PopupsContainer.GetComponentInChildren<EpicUpgradeConfirmationUI>().Close();

        GameContext.Current.MapManager.EpicUpgrades.BuyUpgrade(EpicUpgradeEntry.Upgrade.Id);

        End();
    }

    private void HidePointers()
    {
        tutorialHandScreenSpace.Hide();
        tutorialHandWorldSpace.Hide();
    }

    private void SetManagementCenterBuildNotificationInteractable(bool active)
    {
        var badge = GameSession.UIManager.PersistentUI.UpperBadgeContainer.GetComponentInChildren<ManagementCenterNotificationBadgeUIView>(true);

        if (badge == null)
        {
            return;
        }

        badge.Interactable = active;
    }

    private void SetWorldInteractable(bool active)
    {
        SetCameraDragActive(active);

        // Camera drag is toggled even when no map view exists; entity clicks and the management
        // center notification need the view.
        if (ActiveMapView == null)
        {
            return;
        }

        SetEntitiesClickable(active);
        ActiveMapView.ManagementCenter.Notification.Interactable = active;
    }

    private void SetBottomBarInteractable(bool active)
    {
        // Only active bottom bar buttons are found, since GetComponentsInChildren is called
        // without includeInactive.
        var bottomBarButtons = GameSession.UIManager.PersistentUI.GetComponentsInChildren<BaseBottomBarButton>();

        foreach (var bottomBarButton in bottomBarButtons)
        {
            bottomBarButton.Interactable = active;
        }
    }

    private void SetAttractionUIInteractable(bool active)
    {
        SetBackButtonInteractable(active);
        var ui = FirstAttractionUIView;

        if (ui == null)
        {
            return;
        }

        var commonTab = ui.CommonUpgradesTabContents;
        ui.SetTabsInteractable(active);
        commonTab.SelectionUI.SetArrowsActive(active);
        commonTab.CurrentAttractionView.SetQueueUpgradeButtonLocked(!active);
        commonTab.CurrentAttractionView.SetCapacityUpgradeButtonLocked(!active);
        commonTab.CurrentAttractionView.SetIncomeUpgradeButtonLocked(!active);

        foreach (var upgradeButton in AllAttractionCloseButtons)
        {
            upgradeButton.Interactable = active;
        }
    }

    private void SetShopInteractable(bool active)
    {
        SetBackButtonInteractable(active);

        if (ShopUI == null)
        {
            return;
        }

        ShopUI.SetScrollActive(active);

        foreach (var backButton in AllShopCloseButtons)
        {
            backButton.Interactable = active;
        }
    }

    private void SetupShopCategory()
    {
        var shop = ShopUI;

        // The prefab is placed as the first child of the category container so it shows at the
        // top, and the regular hard currency category is hidden.
        var prefab = Resources.Load<TutorialHardCurrencyIAPCategory>("TutorialHardCurrencyIAPCategory");
        tutorialCategory = Object.Instantiate(prefab, shop.CategoryContainer);
        shop.GetComponentInChildren<HardCurrencyIAPCategory>(true).SetActive(false);
        tutorialCategory.transform.SetAsFirstSibling();

        tutorialCategory.OnClick += OnIAPPurchase;
        tutorialCategory.SetRewardText(FreeReward.ToEmojiString());
    }

    private void RestoreShop()
    {
        var shop = ShopUI;

        if (shop == null)
        {
            return;
        }

        if (tutorialCategory != null)
        {
            // Unity's Destroy takes effect at the end of the frame; the regular category is shown
            // again whether or not a tutorial category existed.
            Destroy(tutorialCategory.gameObject);
        }

        shop.GetComponentInChildren<HardCurrencyIAPCategory>(true).SetActive(true);
    }

    private void LockFeature()
    {
        ShopButton.SetLockedState();
        ShopButton.OnPadlockClick += HandlePadlockClick;
    }

    private void UnlockFeature()
    {
        ShopButton.SetUnlockedState();
        ShopButton.OnPadlockClick -= HandlePadlockClick;
    }

    private void HandlePadlockClick()
    {
        CompanionManager.ScheduleExecution(this, x =>
        {
            x.ShowCustomChrisSmall(CompanionAnchor.BotLeft, lockedSpeech);
        }, holdInstance: false);
    }

    public override void OnLeave()
    {
        base.OnLeave();
        // Every toggle is reset to enabled, whatever stage the step reached, and each listener is
        // removed, with null checks where a view may be gone.
        SetHardCurrencyShopButtonInteractable(true);
        SetBottomBarInteractable(true);
        SetWorldInteractable(true);
        SetShopInteractable(true);
        SetAttractionUIInteractable(true);
        SetManagementCenterBuildNotificationInteractable(true);
        RestoreShop();
        UnlockFeature();
        ShopButton.OnClick -= OnShopButtonClick;
        GameContext.Current.CalendarManager.Model.OnActiveScheduleChange -= HandleScheduleChange;
        ManagementCenter.OnUnlockableEntityAvailable -= HideManagementCenterBuildBadge;

        var attractionView = FirstAttractionView;
        if (attractionView != null)
        {
            attractionView.OnClick -= HandleAttractionViewOpen;
        }

        if (ShopUI != null)
        {
            ShopUI.OnClose -= HandOverTennisStadium;
        }

        var epicUpgradeUi = EpicUpgradeEntry;

        if (epicUpgradeUi != null)
        {
            epicUpgradeUi.OnClick -= OnEpicUpgradeClick;
            // The epic upgrade entry is left interactable after the step.
            epicUpgradeUi.Interactable = true;
        }
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.ShopEpicEnd();
    }
}
