using System;
using UnityEngine;

/// <summary>
/// Asks for a store review through the in-app review flow, which falls back to the store page.
/// </summary>
public class ReviewManager : IReviewModel
{
    private const string STORE_URL = "https://play.google.com/store/apps/details?id=";

    public event Action<AskForReviewSource> OnAskForReview;

    private readonly IAnalytics analytics;

    public ReviewManager(IAnalytics analytics)
    {
        this.analytics = analytics;
    }

    public void ForceShowReviewPopup(AskForReviewSource source)
    {
        analytics.OnReviewRequested();
        OnAskForReview?.Invoke(source);
        ObderexRateBox.OpenInAppReview(STORE_URL + Application.identifier);
    }
}
