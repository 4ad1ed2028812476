/*
 * Queues localization terms for feedback left by earlier save migrations. Initialize fills the
 * queue, and GetSpeechTerm hands the terms out one at a time in order.
 */
using System.Collections.Generic;

public class MigrationFeedbackModel
{
    private readonly Queue<string> feedbackTerms = new Queue<string>();

    public void Initialize(IReadOnlyList<IMigrationInfo> migrationInfos)
    {
        foreach (var m in migrationInfos)
        {
            // Only migrations with version 1.1.0 produce feedback.
            if (m.MigrationVersion == new SemanticVersion(1, 1, 0))
            {
                Handle_1_1_0_Refund_Feedback(m);
            }
        }
    }

    public bool GetSpeechTerm(out string term)
    {
        if (feedbackTerms.Count > 0)
        {
            term = feedbackTerms.Dequeue();
            return true;
        }

        // When the queue is empty, the out value is an empty string and the method returns false.
        term = "";
        return false;
    }

    private void Handle_1_1_0_Refund_Feedback(IMigrationInfo info)
    {
        // The REFUNDED value must be a boxed bool, or the unboxing cast throws.
        if ((bool) info.Info["REFUNDED"])
        {
            feedbackTerms.Enqueue("Main/epic_migration_text_description");
        }
    }
}
