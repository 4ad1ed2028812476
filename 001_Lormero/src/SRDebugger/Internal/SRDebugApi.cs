/*
 * Constants for the bug report service address; the submit endpoint is the base endpoint plus a
 * fixed path.
 */
namespace SRDebugger.Internal
{
    public static class SRDebugApi
    {
        public const string Protocol = "https://";
        public const string EndPoint = "https://srdebugger.stompyrobot.uk";
        public const string BugReportEndPoint = EndPoint + "/report/submit";
    }
}
