// Stands in for the Unity engine: UnityEngine.Application and its enums. The host or a test sets persistentDataPath.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum SystemLanguage
    {
        Chinese = 6, Czech = 7, Danish = 8, Dutch = 9, English = 10, Finnish = 13, French = 14, German = 15, Greek = 16,
        Hungarian = 18, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Norwegian = 25, Polish = 26,
        Portuguese = 27, Romanian = 28, Russian = 30, Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37,
        Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }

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

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static string persistentDataPath { get; set; } = Path.GetFullPath(".lormero-data");
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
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
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;

        public static void OpenURL(string url) => Console.Error.WriteLine("[OpenURL] " + url);

        public static void Quit() => Quit(0);

        public static void Quit(int exitCode)
        {
            Console.Error.WriteLine("[Quit] " + exitCode);
            PlayerLoop.QuitRequested = true;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        internal static void RaiseQuitting() => quitting?.Invoke();

        // Log listeners are kept: the game's static crash handler subscribes once per process.
        internal static void Reset()
        {
            quitting = null;
        }
    }
}
