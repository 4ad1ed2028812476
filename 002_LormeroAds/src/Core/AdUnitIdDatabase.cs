using UnityEngine;

namespace Lormero.Ads.Core
{
    public class AdUnitIdDatabase : ScriptableObject, IAdUnitProvider
    {
        /// <summary>
        /// Asset name looked up under a Resources folder.
        /// </summary>
        private const string AdUnitDatabaseSettingsFile = "AdUnitIdDatabase";

        private static AdUnitIdDatabase instance;

        public static AdUnitIdDatabase Instance
        {
            get
            {
                if (instance == null)
                {
                    // Returns null if no such asset exists, so every access then reloads and
                    // callers get null.
                    instance = Resources.Load<AdUnitIdDatabase>(AdUnitDatabaseSettingsFile);
                }
                return instance;
            }
        }

        [Header("Release")]

        [SerializeField] private string androidBackfillId = null;
        [SerializeField] private string androidMainId = null;
        [SerializeField] private string androidSupportId = null;

        [SerializeField] private string iosBackfillId = null;
        [SerializeField] private string iosMainId = null;
        [SerializeField] private string iosSupportId = null;

        [Header("Development")]

        [SerializeField] private string debugAndroidBackfillId = null;
        [SerializeField] private string debugAndroidMainId = null;
        [SerializeField] private string debugAndroidSupportId = null;

        [SerializeField] private string debugIosBackfillId = null;
        [SerializeField] private string debugIosMainId = null;
        [SerializeField] private string debugIosSupportId = null;

        public string AndroidBackfillId => androidBackfillId;
        public string AndroidMainId => androidMainId;
        public string AndroidSupportId => androidSupportId;

        public string IosBackfillId => iosBackfillId;
        public string IosMainId => iosMainId;
        public string IosSupportId => iosSupportId;

        public string DebugAndroidBackfillId => debugAndroidBackfillId;
        public string DebugAndroidMainId => debugAndroidMainId;
        public string DebugAndroidSupportId => debugAndroidSupportId;

        public string DebugIosBackfillId => debugIosBackfillId;
        public string DebugIosMainId => debugIosMainId;
        public string DebugIosSupportId => debugIosSupportId;



        /// <summary>
        /// The ids for the current platform, using the development ids in debug builds.
        /// </summary>
#if UNITY_IOS
        public string CurrentBackFillUnitId => Debug.isDebugBuild ? DebugIosBackfillId : IosBackfillId;
        public string CurrentMainUnitId => Debug.isDebugBuild ? DebugIosMainId : IosMainId;
        public string CurrentSupportUnitId => Debug.isDebugBuild ? DebugIosSupportId : IosSupportId;
#else
        public string CurrentBackFillUnitId => Debug.isDebugBuild ? DebugAndroidBackfillId : AndroidBackfillId;
        public string CurrentMainUnitId => Debug.isDebugBuild ? DebugAndroidMainId : AndroidMainId;
        public string CurrentSupportUnitId => Debug.isDebugBuild ? DebugAndroidSupportId : AndroidSupportId;
#endif
    }
}
