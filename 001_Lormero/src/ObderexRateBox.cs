/*
 * Runs the Google Play in-app review flow as a coroutine. If requesting or launching the flow
 * reports an error, it logs the error and opens the given URL instead.
 */
using System.Collections;
using UnityEngine;
using Google.Play.Review;

public static class ObderexRateBox
{
    public static void OpenInAppReview(string url)
    {
        // The static class has no MonoBehaviour, so it uses GameSession.Current to host the
        // coroutine.
        GameSession.Current.StartCoroutine(Routine(url));
    }

    private static IEnumerator Routine(string url)
    {
        var _reviewManager = new Google.Play.Review.ReviewManager();

        var requestFlowOperation = _reviewManager.RequestReviewFlow();
        yield return requestFlowOperation;
        if (requestFlowOperation.Error != ReviewErrorCode.NoError)
        {
            Debug.LogError(requestFlowOperation.Error.ToString());
            Application.OpenURL(url);
            yield break;
        }
        // The review info from a successful request is required to launch the flow.
        PlayReviewInfo _playReviewInfo = requestFlowOperation.GetResult();

        // Launch the in-app review flow
        var launchFlowOperation = _reviewManager.LaunchReviewFlow(_playReviewInfo);
        yield return launchFlowOperation;
        
        // A successful launch does not tell whether the user rated, so only errors trigger the URL
        // fallback.
        if (launchFlowOperation.Error != ReviewErrorCode.NoError)
        {
            Debug.LogError(launchFlowOperation.Error.ToString());
            Application.OpenURL(url);
            yield break;
        }
    }
}
