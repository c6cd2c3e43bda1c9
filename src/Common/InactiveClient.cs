/*
 * Serves as a do-nothing backend for the editor and unsupported platforms. It never stores or
 * calls the listener, so no AdControl event is ever raised. Setters do nothing, display and
 * request methods report false, string getters return empty strings, and ad-param getters hand
 * back the caller's default.
 */
using PrideDex.Unity.AdControl2.API;

namespace PrideDex.Unity.AdControl2.Common
{
    internal class InactiveClient : IAdControl2Client
    {
        public InactiveClient(IAdControl2Listener listener)
        {
        }

        public bool displayAd()
        {
            return false;
        }

        public bool displayRewardedAd()
        {
            return false;
        }

        public bool isRewardedAdAvailable()
        {
            return false;
        }

        public string getLastAdNets()
        {
            return "";
        }

        public string getVersion()
        {
            return "";
        }

        /// <summary>
        /// Returning defaultValue means callers see their own fallback for every key, so settings
        /// driven by ad params keep their built-in values here.
        /// </summary>
        public string getAdparamString(string key, string defaultValue)
        {
            return defaultValue;
        }

        public int getAdparamInt(string key, int defaultValue)
        {
            return defaultValue;
        }

        public bool getAdparamBool(string key, bool defaultValue)
        {
            return defaultValue;
        }

        public string getAdparamArray(string key, string defaultValue)
        {
            return defaultValue;
        }

        public void setSound(bool sound)
        {
        }

        public void setLogging(bool log)
        {
        }

        public void setAdParamsTimeout(int timeout)
        {
        }

        public bool isAdDisplaying()
        {
            return false;
        }

        /// <summary>
        /// With isTimeForAd and displayAd both false, a caller that checks before displaying shows
        /// nothing and never gets a dismissed event.
        /// </summary>
        public bool isTimeForAd()
        {
            return false;
        }

        public string getGender()
        {
            return "";
        }

        public string getAgeRange()
        {
            return "";
        }

        public void showBanner(MWBannerAdPosition position)
        {
        }

        public void clearBanner()
        {
        }

        public void allowDemographicAds()
        {
        }

        public void hideVolumeControl(bool hide)
        {
        }

        /// <summary>
        /// Returns empty rather than null, so callers can split or compare the result without a
        /// null check.
        /// </summary>
        public string getSourceNames()
        {
            return "";
        }

        public bool requestAdFromSource(string source)
        {
            return false;
        }

        public bool displayAdFromSource(string source)
        {
            return false;
        }
    }
}
