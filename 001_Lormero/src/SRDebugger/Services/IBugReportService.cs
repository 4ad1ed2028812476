/*
 * Bug report sending takes a report, a completion callback with success flag and error message,
 * and an optional progress callback defaulting to null.
 */
using UnityEngine;

namespace SRDebugger.Services
{
    public delegate void BugReportCompleteCallback(bool didSucceed, string errorMessage);
    public delegate void BugReportProgressCallback(float progress);

    public interface IBugReportService
    {
        void SendBugReport(
            BugReport report, BugReportCompleteCallback completeHandler,
            BugReportProgressCallback progressCallback = null);
    }
}
