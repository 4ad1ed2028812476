// Stands in for the Unity engine: Screen, SleepTimeout, SystemInfo, QualitySettings.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920 here, whereas Unity reports the real screen or window
        /// size.
        /// </summary>
        public static int width { get; } = 1080;
        public static int height { get; } = 1920;
        public static Rect safeArea => new Rect(0f, 0f, width, height);
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; } = Convert.ToHexString(
            SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();

        public static string deviceModel { get; } = File.Exists("/sys/class/dmi/id/product_name")
            ? File.ReadAllText("/sys/class/dmi/id/product_name").Trim()
            : "n/a";

        public static string operatingSystem => RuntimeInformation.OSDescription;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
