using PrideDex.Unity.AdControl2.API;
using PrideDex.Unity.AdControl2.Common;
using UnityEngine;

namespace PrideDex.Unity.AdControl2.Android
{
    /// <summary>
    /// Wraps the Java UnityAdControl object; every call goes through JNI by method name, so names
    /// and argument types must match the Java class.
    /// </summary>
    internal class AndroidAdControl2Client : IAdControl2Client
    {
        private readonly AndroidJavaObject adControl;

        public AndroidAdControl2Client(IAdControl2Listener listener, string paramsName, bool test)
        {
            // The native object is built with the current Unity activity, so this must run after
            // the player activity exists.
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // The listener proxy is created here and handed to Java, which keeps it for callbacks.
            adControl = new AndroidJavaObject("com.pridedex.advertising.UnityAdControl", activity, new AdControl2Listener(listener), paramsName, test);
        }

        public bool displayAd()
        {
            bool result = adControl.Call<bool>("displayAd");
            return result;
        }

        public bool displayRewardedAd()
        {
            bool result = adControl.Call<bool>("displayRewardedAd");
            return result;
        }

        public bool isRewardedAdAvailable()
        {
            bool result = adControl.Call<bool>("isRewardedAdAvailable");
            return result;
        }

        public string getLastAdNets()
        {
            string value = adControl.Call<string>("getLastAdNets");
            return value;
        }

        public string getVersion()
        {
            string value = adControl.Call<string>("getVersion");
            return value;
        }

        public string getAdparamString(string key, string defaultValue)
        {
            string value = adControl.Call<string>("getAdparamString", key, defaultValue);
            return value;
        }

        public int getAdparamInt(string key, int defaultValue)
        {
            // The default is passed to Java, which decides what to return for a missing key.
            int value = adControl.Call<int>("getAdparamInt", key, defaultValue);
            return value;
        }

        public bool getAdparamBool(string key, bool defaultValue)
        {
            bool value = adControl.Call<bool>("getAdparamBool", key, defaultValue);
            return value;
        }

        public string getAdparamArray(string key, string defaultValue)
        {
            string value = adControl.Call<string>("getAdparamArray", key, defaultValue);
            return value;
        }

        public void setSound(bool sound)
        {
            adControl.Call("setSound", sound);
        }

        public void setLogging(bool log)
        {
            adControl.Call("setLogging", log);
        }

        /// <summary>
        /// The Java method is named setListenerTimeout, not setAdParamsTimeout.
        /// </summary>
        public void setAdParamsTimeout(int timeout)
        {
            adControl.Call("setListenerTimeout", timeout);
        }

        public bool isAdDisplaying()
        {
            bool value = adControl.Call<bool>("isAdDisplaying");
            return value;
        }

        public bool isTimeForAd()
        {
            bool value = adControl.Call<bool>("isTimeForAd");
            return value;
        }

        public string getGender()
        {
            string value = adControl.Call<string>("getGender");
            return value;
        }

        public string getAgeRange()
        {
            string value = adControl.Call<string>("getAgeRange");
            return value;
        }

        public void showBanner(MWBannerAdPosition position)
        {
            // The banner position is sent as its integer enum value, so MWBannerAdPosition values
            // must match the numbering the Java side expects.
            adControl.Call("showBanner", (int)position);
        }

        public void clearBanner()
        {
            adControl.Call("clearBanner");
        }

        public void allowDemographicAds()
        {
            adControl.Call("allowDemographicAds");
        }

        /// <summary>
        /// On Android this does nothing and never reaches the native object.
        /// </summary>
        public void hideVolumeControl(bool hide)
        {
            return;
        }

        public string getSourceNames()
        {
            string value = adControl.Call<string>("getSourceNames");
            return value;
        }

        public bool requestAdFromSource(string source)
        {
            bool value = adControl.Call<bool>("requestAdFromSource", source);
            return value;
        }

        public bool displayAdFromSource(string source)
        {
            bool value = adControl.Call<bool>("displayAdFromSource", source);
            return value;
        }
    }
}
