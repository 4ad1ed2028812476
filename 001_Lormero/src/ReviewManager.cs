using System;
using I2.Loc;
using PaperPlaneTools;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Asks for a store review with the rate box: a liked game goes to the in-app review flow, which falls
/// back to the store page, and a disliked one to the feedback popup. Built stadiums and the end of the
/// tutorial ask by themselves while the requests so far are below the remote maximum.
/// </summary>
public class ReviewManager : IReviewModel
{
    private const string STORE_URL = "https://play.google.com/store/apps/details?id=";

    public event Action<AskForReviewSource> OnAskForReview;

    private readonly IAnalytics analytics;
    private readonly IReviewSettings settings;
    private readonly IManagementCenterWrapper managementCenterWrapper;
    private readonly Lazy<AskForReviewPopupUI> rateBox = new Lazy<AskForReviewPopupUI>(() =>
        Object.Instantiate(Resources.Load<AskForReviewPopupUI>(nameof(AskForReviewPopupUI)), PopupsContainer));
    private IManagementCenterModel managementCenter;

    private static Transform PopupsContainer => GameSession.Current.UIManager.PersistentUI.PopupsContainer;

    public ReviewManager(IAnalytics analytics, IReviewSettings settings, ITutorialStepStateProvider tutorial,
        IManagementCenterWrapper managementCenterWrapper)
    {
        this.analytics = analytics;
        this.settings = settings;
        this.managementCenterWrapper = managementCenterWrapper;
        tutorial.OnStepCompleted += HandleStepCompleted;
        managementCenterWrapper.OnManagementCenterChange += HandleManagementCenterChange;
    }

    public void ForceShowReviewPopup(AskForReviewSource source)
    {
        analytics.OnReviewRequested();
        OnAskForReview?.Invoke(source);
        var alert = new Alert(ScriptLocalization.Generic.generic_rate_enjoying)
            .SetPositiveButton(ScriptLocalization.Generic.generic_rate_love, () => ObderexRateBox.OpenInAppReview(STORE_URL + Application.identifier))
            .SetNegativeButton(ScriptLocalization.Generic.generic_rate_improve, ShowFeedbackPopup);
        this.rateBox.Value.Show(alert);
    }

    private void AskForReview(AskForReviewSource source)
    {
        if (analytics.TimesRequestedReview < settings.MaximumAskForReviewTimes)
        {
            ForceShowReviewPopup(source);
        }
    }

    private static void ShowFeedbackPopup()
    {
        Object.Instantiate(Resources.Load<AskForFeedbackPopupUI>(nameof(AskForFeedbackPopupUI)), PopupsContainer).Open();
    }

    private void HandleStepCompleted(TutorialStepId id)
    {
        if (id == TutorialStepId.PrestigeCompleted)
        {
            AskForReview(AskForReviewSource.Tutorial);
        }
    }

    private void HandleManagementCenterChange()
    {
        if (this.managementCenter != null)
        {
            this.managementCenter.OnEntityBuilt -= HandleEntityBuilt;
        }

        this.managementCenter = this.managementCenterWrapper.Current;
        this.managementCenter.OnEntityBuilt += HandleEntityBuilt;
    }

    private void HandleEntityBuilt(WorkstationId _)
    {
        // Workstation1 comes built, so the first stadium the player builds makes two.
        AskForReview(this.managementCenter.TotalAttractionsBuilt == 2 ? AskForReviewSource.BuildFirstStadium : AskForReviewSource.BuildStadium);
    }
}
