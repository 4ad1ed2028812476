/*
 * Listens to Unity log messages from any thread and reports each logged exception to
 * AnalyticsManager once per distinct stack trace. The message and trace are wrapped in a private
 * exception type, so the report carries the logged trace.
 */
using System.Collections.Generic;
using UnityEngine;
using Lormero.Ads.Utils;

public class AnalyticsCrashHandler
{
    private readonly HashSet<string> exceptions = new HashSet<string>();

    public AnalyticsCrashHandler()
    {
        MainThread.Schedule(() =>
        {
            Application.logMessageReceivedThreaded += HandleLogMessage;
        });
    }

    private void HandleLogMessage(string condition, string stackTrace, LogType type)
    {
        if (type != LogType.Exception)
            return;

        var logException = new LogException(condition, stackTrace);

        // HashSet.Add returns false for a trace already seen, so repeats are skipped. The set is
        // never cleared.
        if (exceptions.Add(stackTrace))
        {
            AnalyticsManager.Instance.LogException(logException, "Possible uncaught LogException!");
        }
    }

    private class LogException : System.Exception
    {
        private readonly string stackTrace;
        /// <summary>
        /// Overridden because an exception that is only constructed, never thrown, would otherwise
        /// have no trace.
        /// </summary>
        public override string StackTrace => stackTrace;

        public LogException(string condition, string stackTrace) : base(condition)
        {
            this.stackTrace = stackTrace;
        }
    }
}
