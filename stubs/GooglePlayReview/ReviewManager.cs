// Stands in for Google Play In-App Review (Google.Play.Review): the Play Store is not there, so each request
// finishes at once with PlayStoreNotFound and the game's own fallback runs.
using Google.Play.Common;

namespace Google.Play.Review
{
    public enum ReviewErrorCode { NoError = 0, ErrorRequestingFlow = 1, PlayStoreNotFound = 2, ErrorLaunchingFlow = 3 }

    public class PlayReviewInfo
    {
        internal PlayReviewInfo() { }
    }

    public class ReviewManager
    {
        public PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> RequestReviewFlow() =>
            new PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode>(null, ReviewErrorCode.PlayStoreNotFound, false);

        public PlayAsyncOperation<VoidResult, ReviewErrorCode> LaunchReviewFlow(PlayReviewInfo reviewInfo) =>
            new PlayAsyncOperation<VoidResult, ReviewErrorCode>(default, ReviewErrorCode.PlayStoreNotFound, false);
    }
}
