/*
 * Review prompt model with an ask event and a forced popup call, each tagged with a source.
 */
using System;

public interface IReviewModel {
    event Action<AskForReviewSource> OnAskForReview;

    void ForceShowReviewPopup(AskForReviewSource source);
}
