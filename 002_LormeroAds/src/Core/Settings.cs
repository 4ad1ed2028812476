/*
 * Holds shared ad timing constants.
 */
using UnityEngine;

namespace Lormero.Ads.Core
{
    public static class Settings
    {
        public const int MINUTES_TO_SECONDS = 60;

        public static class AdSettings
        {
            /// <summary>
            /// 45 minutes in seconds: 45 * 60 = 2700.
            /// </summary>
            public const int ADS_RENEW_TIME = 45 * MINUTES_TO_SECONDS;
        }
    }
}
