/*
 * Guides the first unlock of a second city through the city management screen. The step ends at
 * once if a map beyond Map0 is already available. Otherwise OnNewMapAvailable waits for a new map
 * to become available and for no unrelated closeable to be open. It then shows a speech and points
 * either at the city management button or, if that screen is open, at Map1's entry. Choosing to
 * unlock a map waits for the next game context initialization before ending, and OnLeave restores
 * the locked inputs.
 */
using System.Collections.Generic;
using System.Linq;
using Lormero;
using UnityEngine;
using UnityEngine.UI;

public class FirstPrestigeTutorialStep : GameContextTutorialStep
{
    private readonly LocalizedText FirstSpeech = new LocalizedText("Main/tutorial_firstprestige_1");

    [SerializeField]
    private TutorialScreenSpacePointer screenPointer;
    /// <summary>
    /// Active only between pointing at the city management button and the opening of that screen.
    /// </summary>
    [SerializeField]
    private GameObject raycastBlocker;

    private TutorialCompanion companion;

    private ManagementCenterModel ManagementCenterModel
    {
        get { return GameSession.ActiveContext.MapManager.ManagementCenter; }
    }

    private ManagementCenterView ManagementCenterView
    {
        get { return GameSession.ActiveContext.MapManager.ActiveMapView.ManagementCenter; }
    }

    private ManagementCenterUIView ManagementCenterUIView
    {
        get { return GameSession.UIManager.PersistentUI.GetComponentInChildren<ManagementCenterUIView>(true); }
    }

    private OpenCityManagementButton CityManagementButton
    {
        get { return GameSession.ActiveContext.MapManager.ActiveMapUIView.OpenAttractionButton; }
    }

    private CityManagementUIView CityManagementUI
    {
        get { return GameSession.UIManager.PersistentUI.GetComponentInChildren<CityManagementUIView>(true); }
    }

    /// <summary>
    /// Returns the close buttons under CityManagementUI, including inactive ones, or null when that
    /// view is not found. Each read runs a new search.
    /// </summary>
    private CloseButton[] ManagementCenterUICloseButtons
    {
        get
        {
            CityManagementUIView cityManagementUI = CityManagementUI;
            if (cityManagementUI != null)
            {
                return cityManagementUI.GetComponentsInChildren<CloseButton>(true);
            }
            return null;
        }
    }

    public override void OnStart()
    {
        screenPointer.Hide();

        base.OnStart();
    }

    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();

        if (ManagementCenterModel.HighestAvailableMap > MapId.Map0)
        {
            End();
            return;
        }

        // If a new map is already available the flow starts now; otherwise it waits for the
        // model's event.
        if (ManagementCenterModel.NewMapAvailable)
        {
            OnNewMapAvailable(true);
        }
        else
        {
            ManagementCenterModel.OnNewMapAvailable += OnNewMapAvailable;
        }
    }

    /// <summary>
    /// A false value is ignored and the subscription stays in place, so the step keeps waiting for
    /// a true one.
    /// </summary>
    private void OnNewMapAvailable(bool available)
    {
        if (!available)
        {
            return;
        }

        ManagementCenterModel.OnNewMapAvailable -= OnNewMapAvailable;

        if (GameSession.UIManager.Closeables.AnyCloseableOpen)
        {
            // With the city management screen already open, the speech leads straight to pointing
            // at Map1.
            if (CityManagementUI != null && CityManagementUI.IsOpen)
            {
                CompanionManager.TryGetInstance(this, out companion);
                companion.ShowBig(StepId, FirstSpeech, OnCityManagementUIOpen);
                Debug.Log("dbg--------2--FirstPrestigeTutorialStep------");
            }
            else
            {
                // Another UI is open, so the step waits for it to close and returns before locking
                // any input.
                GameSession.UIManager.Closeables.OnClosed += HandleUIClosed;
                return;
            }
        }
        else
        {
            CompanionManager.TryGetInstance(this, out companion);
            companion.ShowBig(StepId, FirstSpeech, OnCompanionSpeechComplete);
            // The player opens the screen through the management center, and that interaction
            // leads to OnCityManagementUIOpen.
            ManagementCenterModel.OnCityManagementInteraction += OnCityManagementUIOpen;
            Debug.Log("dbg---FirstPrestigeTutorialStep------");
        }

        // This point is reached on both shown paths, so the locks apply whichever speech was
        // started.
        SetEntitiesClickable(false);
        SetCameraDragActive(false);

        SetBackButtonInteractable(false);
        SetHardCurrencyShopButtonInteractable(false);

        ManagementCenterView.CityAvailableNotification.SetActive(false);

        // While subscribed, this applies every idle reward that becomes ready.
        GameSession.ActiveContext.IdleReward.OnIdleRewardReady += HandleIdleReward;
        ManagementCenterModel.OnNewMapUnlockPrompt += OnUnlockNewMap;
    }

    private void OnCompanionSpeechComplete()
    {
        raycastBlocker.SetActive(true);
        screenPointer.PlacePointer(CityManagementButton.GetComponent<RectTransform>(), CanvasId.PersistentUIOverlays);
        screenPointer.Show();
    }

    /// <summary>
    /// Scrolling, close buttons and preview buttons are disabled so the Map1 entry is the only
    /// target. The pointer goes to the button in that entry's available state; First throws if
    /// there is no Map1 entry.
    /// </summary>
    private void OnCityManagementUIOpen()
    {
        raycastBlocker.SetActive(false);
        CityManagementUI.GetComponentInChildren<ScrollRect>(true).enabled = false;

        if (ManagementCenterUICloseButtons != null)
        {
            foreach (CloseButton button in ManagementCenterUICloseButtons)
            {
                if (button != null)
                {
                    button.Interactable = false;
                }
            }
        }

        SetPreviewCityButtonInteractable(false);

        screenPointer.PlacePointer(CityManagementUI.CityUIs.First(x => x.MapData.Id == MapId.Map1).GetComponentInChildren<CitySelectionElementUIStateAvailable>(true).GetComponentInChildren<ButtonBehaviourUI>(true).GetComponent<RectTransform>(), CanvasId.PersistentUIOverlays);
        screenPointer.Show();
    }

    private void HandleUIClosed()
    {
        GameSession.UIManager.Closeables.OnClosed -= HandleUIClosed;
        // Retries with the model's current value, so a map that stopped being available in the
        // meantime does nothing.
        OnNewMapAvailable(ManagementCenterModel.NewMapAvailable);
    }

    private void HandleIdleReward(Number reward, System.TimeSpan idleTime)
    {
        GameSession.ActiveContext.IdleReward.ApplyIdleReward(IdleRewardSource.None, true);
    }

    /// <summary>
    /// Preview buttons come back once an unlock is prompted, and the step ends only after the next
    /// GameContext initialization.
    /// </summary>
    private void OnUnlockNewMap(MapId newMap)
    {
        SetPreviewCityButtonInteractable(true);
        ManagementCenterModel.OnNewMapUnlockPrompt -= OnUnlockNewMap;

        GameContext.OnGameContextInitialized += OnGameContextInitialized;
    }

    private void SetPreviewCityButtonInteractable(bool active)
    {
        // Sets PreviewInteractable on both the unlocked-state and the locked-state component of
        // every city entry, including inactive children.
        IEnumerable<CitySelectionElementUIStateUnlocked> unlockedStates = CityManagementUI.CityUIs.Select(x => x.GetComponentInChildren<CitySelectionElementUIStateUnlocked>(true));
        foreach (CitySelectionElementUIStateUnlocked unlocked in unlockedStates)
        {
            unlocked.PreviewInteractable = active;
        }

        IEnumerable<CitySelectionElementUIStateLocked> lockedStates = CityManagementUI.CityUIs.Select(x => x.GetComponentInChildren<CitySelectionElementUIStateLocked>(true));
        foreach (CitySelectionElementUIStateLocked locked in lockedStates)
        {
            locked.PreviewInteractable = active;
        }
    }

    private void OnGameContextInitialized()
    {
        GameContext.OnGameContextInitialized -= OnGameContextInitialized;
        End();
    }

    public override void OnLeave()
    {
        base.OnLeave();

        GameContext.OnGameContextInitialized -= OnGameContextInitialized;

        ManagementCenterModel.OnNewMapUnlockPrompt -= OnUnlockNewMap;
        ManagementCenterModel.OnCityManagementInteraction -= OnCityManagementUIOpen;
        ManagementCenterModel.OnNewMapAvailable -= OnNewMapAvailable;

        SetBackButtonInteractable(true);
        SetCameraDragActive(true);

        SetHardCurrencyShopButtonInteractable(true);

        // Uses the same null guards as OnCityManagementUIOpen, because the city management view
        // may not exist when the step leaves.
        if (ManagementCenterUICloseButtons != null)
        {
            foreach (CloseButton button in ManagementCenterUICloseButtons)
            {
                if (button != null)
                {
                    button.Interactable = true;
                }
            }
        }

        if (CityManagementUI != null)
        {
            CityManagementUI.GetComponentInChildren<ScrollRect>(true).enabled = true;
        }

        if (ManagementCenterUIView != null)
        {
            // After the step, every unlockable entry in the management center build tab is left
            // unlocked.
            ManagementCenterUIView.BuildTab.UnlockableUIs.ForEach(x => x.Locked = false);
        }
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.TutorialSecondCityBuilt();
    }
}
