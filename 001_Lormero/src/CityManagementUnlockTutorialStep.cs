/*
 * Keeps the cities button locked, with a companion speech on padlock clicks, until at least three
 * attractions are built, then unlocks it with a glow and waits for a click. The click schedules
 * the companion's speech, and after the speech the step ends when the city management screen
 * closes. Listeners are added one stage at a time, and OnLeave removes each of them and unlocks
 * the button whatever stage was reached.
 */
using UnityEngine;

public class CityManagementUnlockTutorialStep : GameContextTutorialStep
{
    private readonly LocalizedText firstSpeech = new LocalizedText("Main/tutorial_helper_cities_screen");
    private readonly LocalizedText lockedSpeech = new LocalizedText("Main/tutorial_helper_locked_generic");

    /// <summary>
    /// Three is the threshold: with two attractions built this is false, and the build that brings
    /// the total to three turns it true.
    /// </summary>
    private bool UnlockedEnoughAttractions => ManagementCenter.TotalAttractionsBuilt >= 3;

    private IManagementCenterModel ManagementCenter => GameContext.Current.MapManager.ManagementCenter;

    private CityManagementUIView CityManagementUI => GameSession.UIManager.PersistentUI.FullScreenUIContainer.GetComponentInChildren<CityManagementUIView>(true);

    private OpenCityManagementButton CitiesButton => GameSession.UIManager.PersistentUI.OpenCityManagementButton;

    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();

        LockFeature();

        // When the count is already met on entry, the build listener is never attached and the
        // step goes straight to unlocking.
        if (UnlockedEnoughAttractions)
        {
            OnStepStart();
            return;
        }

        ManagementCenter.OnEntityBuilt += HandleEntityBuilt;
    }

    private void HandleEntityBuilt(WorkstationId id)
    {
        if (!UnlockedEnoughAttractions)
        {
            return;
        }

        // Reached only on the build that first meets the threshold, because the listener is
        // removed right after, so this analytics event is sent once.
        SendAnalyticsThirdStadiumBuilt();

        ManagementCenter.OnEntityBuilt -= HandleEntityBuilt;

        OnStepStart();
    }

    private void SendAnalyticsThirdStadiumBuilt()
    {
        AnalyticsManager.Instance.ThirdStadiumBuilt();
    }

    private void OnStepStart()
    {
        UnlockFeature();
        CitiesButton.GlowEnabled = true;
        CitiesButton.OnClick += OnCitiesButtonClick;
    }

    private void OnCitiesButtonClick()
    {
        CitiesButton.GlowEnabled = false;
        CompanionManager.ScheduleExecution(this, OnCompanionAvailable);
    }

    private void OnCompanionAvailable(TutorialCompanion companion)
    {
        companion.ShowSmall(StepId, CompanionAnchor.BotLeft, firstSpeech, AfterFirstSpeech);

        Zaldetro.Analytics.ZaldetroAnalytics.SetUserGuideByStep("12_map_guide");
        Debug.Log("tut----------------------12_map_guide-------------------");
    }

    private void AfterFirstSpeech()
    {
        // The close listener is attached only after the speech finishes, so closing the screen
        // during the speech does not end the step.
        CityManagementUI.OnClose += HandleCityManagementClose;
    }

    private void HandleCityManagementClose()
    {
        CityManagementUI.OnClose -= HandleCityManagementClose;

        End();
    }

    private void LockFeature()
    {
        CitiesButton.SetLockedState();
        CitiesButton.OnPadlockClick += HandlePadlockClick;
    }

    private void UnlockFeature()
    {
        CitiesButton.SetUnlockedState();
        CitiesButton.OnPadlockClick -= HandlePadlockClick;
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

        UnlockFeature();
        CitiesButton.OnClick -= OnCitiesButtonClick;

        ManagementCenter.OnEntityBuilt -= HandleEntityBuilt;

        var cms = CityManagementUI;

        if (cms != null)
        {
            cms.OnClose -= HandleCityManagementClose;
        }
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.EndFeatures();
        AnalyticsManager.Instance.TutorialCompleted();
    }
}
