// A plain stand-in for the Appodeal ad SDK, with no network: an ad of a type that was initialized
// loads at once while the stand-in has fill, and showing one plays its callbacks through.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IBannerAdListener
    {
        void onBannerLoaded(bool isPrecache);
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
    }

    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded(bool isPrecache);
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool isPrecache);
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(double amount, string name);
        void onRewardedVideoClosed(bool finished);
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1, BANNER = 2, REWARDED_VIDEO = 4, BANNER_BOTTOM = 8;

        public enum LogLevel { None, Debug, Verbose }

        // Stand-in only: whether the network has ads to serve; without fill every load fails.
        public static bool HasFill = true;
        public static bool BannerVisible { get; private set; }

        static int initialized, loaded;
        static IBannerAdListener banner;
        static IInterstitialAdListener interstitial;
        static IRewardedVideoAdListener rewarded;

        /// <summary>
        /// In this stub these setup calls have empty bodies and change nothing, whereas the
        /// Appodeal SDK applies each setting.
        /// </summary>
        public static void disableNetwork(string network) { }
        public static void setTesting(bool testing) { }
        public static void disableLocationPermissionCheck() { }
        public static void setLogLevel(LogLevel logLevel) { }
        public static void onResume() { }

        public static void setBannerCallbacks(IBannerAdListener listener) => banner = listener;
        public static void setInterstitialCallbacks(IInterstitialAdListener listener) => interstitial = listener;
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => rewarded = listener;

        public static void initialize(string appKey, int adTypes, bool hasConsent)
        {
            initialized = adTypes;
            loaded = 0;
            BannerVisible = false;
            cache(adTypes);
        }

        public static bool isLoaded(int adTypes) => (loaded & adTypes) != 0;
        public static bool canShow(int adTypes) => isLoaded(adTypes);

        public static void cache(int adTypes)
        {
            for (int type = INTERSTITIAL; type <= REWARDED_VIDEO; type <<= 1)
            {
                if ((adTypes & initialized & type) == 0)
                    continue;
                if (HasFill)
                    loaded |= type;
                if (type == BANNER && HasFill) banner?.onBannerLoaded(false);
                else if (type == BANNER) banner?.onBannerFailedToLoad();
                else if (type == INTERSTITIAL && HasFill) interstitial?.onInterstitialLoaded(false);
                else if (type == INTERSTITIAL) interstitial?.onInterstitialFailedToLoad();
                else if (HasFill) rewarded?.onRewardedVideoLoaded(false);
                else rewarded?.onRewardedVideoFailedToLoad();
            }
        }

        // The ad shown is used up, and the next one loads as the SDK's automatic caching does.
        public static void show(int adTypes)
        {
            int type = adTypes == BANNER_BOTTOM ? BANNER : adTypes;
            if (!isLoaded(type))
                return;
            loaded &= ~type;
            if (type == BANNER)
            {
                BannerVisible = true;
                banner?.onBannerShown();
            }
            else if (type == INTERSTITIAL)
            {
                interstitial?.onInterstitialShown();
                // The stub closes the interstitial right after showing it, while the SDK reports
                // the close only when the user dismisses the ad.
                interstitial?.onInterstitialClosed();
            }
            else
            {
                rewarded?.onRewardedVideoShown();
                // The reward amount and name are fixed here, while the SDK passes the values
                // configured for the ad.
                rewarded?.onRewardedVideoFinished(1, "reward");
                rewarded?.onRewardedVideoClosed(true);
            }
            cache(type);
        }

        public static void hideBannerView() => BannerVisible = false;
    }
}
