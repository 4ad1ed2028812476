/*
 * Declares the app-facing ad manager: it initializes, loads and shows ads, switches between
 * default, dummy and no-ads providers, and raises availability, start and finish events.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Lormero.Ads.Core
{
    public interface IAdManager
    {
        event Action<bool> OnAvailabilityChanged;
        
        event Action OnAdStart;
        event Action OnAdFinish;
        
        bool IsShowing { get; }
        bool IsReady { get; }
        bool IsNoAdsProvider { get; }
        
        Task Initialize();
        void   LoadAd();
        
        void SetDefaultProvider();
        void SetDummyProvider();
        void SetNoAdsProvider();
        
        void ShowAd(string source, Action resultCallback);
    }
}
