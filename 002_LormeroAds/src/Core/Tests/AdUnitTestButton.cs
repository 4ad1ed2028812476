/*
 * A Unity button that tries one ad unit through a single ad manager shared by all buttons. The
 * first button to wake builds that manager from test doubles and starts its initialization, and
 * OverrideAdManager can replace it. The first click passes the unit ID for the current platform to
 * the provider's ShowCustom and makes the button active. A later click on the active button shows
 * an ad.
 */
using System.Reflection;
using Lormero.Ads.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Lormero.Ads.Core.Tests
{
    public class AdUnitTestButton : MonoBehaviour, ICoroutineRunner
    {
        [SerializeField] Button button;
        [SerializeField] string unitId;
        [SerializeField] string unitIdIos;

        /// <summary>
        /// These are static, so every button shares one active button and one manager.
        /// </summary>
        static AdUnitTestButton active;
        static IAdManager       adManager;

        void Awake()
        {
            button.onClick.AddListener(OnClick);

            if (adManager == null)
            {
                adManager = AdManagerFactory.Create(new TestPausableSession(), new TestLocalAdsAnalytics(),
                                                    new TestRemoteAnalytics(), new TestAdsAnalyticsSettings(),
                                                    new ConnectionVerifier(this), new TestAppTrackingTransparencyModel());

                // ContinueWith runs whether or not Initialize faulted, so the log line does not
                // mean success.
                adManager.Initialize().ContinueWith(_ => Debug.Log("Test AdManager initialized."));
            }
        }

        public static void OverrideAdManager(IAdManager adManager)
        {
            AdUnitTestButton.adManager = adManager;
        }

        void Update()
        {
            // Green means this button is active and an ad is ready, yellow means active but not
            // ready, and white means inactive.
            button.image.color = active == this? adManager.IsReady? Color.green : Color.yellow : Color.white;
        }

        void OnClick()
        {
            // The private adProvider field is read from AdManager by reflection, so adManager must
            // be an AdManager holding an AdmobAdProvider.
            if (active != this)
            {
                ((AdmobAdProvider)typeof(AdManager).GetField("adProvider", BindingFlags.Instance | BindingFlags.NonPublic)
                                 .GetValue(adManager))
                                 .ShowCustom(Application.platform == RuntimePlatform.IPhonePlayer ? unitIdIos : unitId);
                active = this;

                return;
            }

            adManager.ShowAd("Test", () => { });
        }
    }
}
