/*
 * Static entry point that starts analytics and then adverts once, and passes the debug-log switch
 * on to analytics.
 */
using Zaldetro.Analytics;
using UnityEngine;

namespace Zaldetro.Api
{
    public class ZaldetroSDK
    {
        static bool initialized;
        static bool isDebuggable;

        public static ZaldetroSDK Instance { get; private set; }

        /// <summary>
        /// Guarded by initialized: a second call only warns and returns, without recreating
        /// Instance or restarting the services.
        /// </summary>
        public static void initSDK()
        {
            if (initialized)
            {
                Debug.LogWarning("[Zento Ads] The SDK has been initialized, please do not initialize the SDK repeatedly.");
                return;
            }
            Instance = new ZaldetroSDK();
            ZaldetroAnalytics.Start();
            ZaldetroAdvert.initAdvert();
            // Set only after both starts return, so an exception in either leaves the SDK
            // uninitialized.
            initialized = true;
        }

        public static void setLogDebug(bool value)
        {
            isDebuggable = value;
            ZaldetroAnalytics.SetLogEnabled(value);
        }

    }
}
