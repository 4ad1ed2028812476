/*
 * Declares the rewarded ad unit IDs: a backfill, main and support unit for Android and iOS, each
 * with a release and a debug variant.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Lormero.Ads.Core
{
    public interface IAdUnitProvider
    {
#region AD_UNIT_IDS
        ///////////////////////rewarded/////////////////////////
        string AndroidBackfillId { get; }
        string AndroidMainId { get; }
        string AndroidSupportId { get; }

        string IosBackfillId { get; }
        string IosMainId { get; }
        string IosSupportId { get; }

        // Debug
        string DebugAndroidBackfillId { get; }
        string DebugAndroidMainId { get; }
        string DebugAndroidSupportId { get; }

        // Debug
        string DebugIosBackfillId { get; }
        string DebugIosMainId { get; }
        string DebugIosSupportId { get; }

        /////////////// AD PREP ACCESSOR /////////////////////////

        string CurrentBackFillUnitId { get; }
        /// <summary>
        /// These accessors give the IDs to use when preparing ads. Which of the platform and debug
        /// IDs above they return is decided by the implementation.
        /// </summary>
        string CurrentMainUnitId { get; }
        string CurrentSupportUnitId { get; }
#endregion

    }
}
