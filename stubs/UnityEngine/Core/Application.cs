// Stands in for the Unity engine: UnityEngine.Application and its enums. The host or a test sets persistentDataPath.
using System;
using System.IO;

namespace UnityEngine
{
    public enum ApplicationInstallMode
    {
        Unknown = 0,
        Store = 1,
        DeveloperBuild = 2,
        Adhoc = 3,
        Enterprise = 4,
        Editor = 5
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static string persistentDataPath { get; set; } = Path.GetFullPath(".lormero-data");
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static bool isPlaying => true;
        // The host takes the Android build's part, as the game's platform code does without UNITY_IOS.
        public static RuntimePlatform platform => RuntimePlatform.Android;
        // The build's bundle version is a project setting the tree lacks: the newest save version the game migrates to.
        public static string version { get; set; } = "1.1.0";
        public static string identifier { get; set; } = "";
        public static ApplicationInstallMode installMode => ApplicationInstallMode.Unknown;
        public static string installerName => "";
        // The build's tamper check cannot run here: it is unavailable, and nothing is vouched for.
        public static bool genuineCheckAvailable => false;
        public static bool genuine => false;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        public static void OpenURL(string url) => Console.Error.WriteLine("[OpenURL] " + url);

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }
}
