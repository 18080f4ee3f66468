// Plain stand-in for the Chartboost SDK, an ad service (not its code): no ad ever loads here, so a
// request reports didFailToLoadInterstitial to whoever listens.
using System;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation();
    }

    public enum CBImpressionError { NoAdFound }

    public static class Chartboost
    {
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToRecordClick;
        public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial, willDisplayVideo;
        public static event Func<CBLocation, bool> shouldDisplayInterstitial;
        public static event Action didPauseClickForConfirmation;

        public static void cacheInterstitial(CBLocation location) => didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
        public static void showInterstitial(CBLocation location) => didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
    }
}
