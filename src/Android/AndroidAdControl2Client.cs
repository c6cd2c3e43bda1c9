/*
 * Implements the ad client on Android by holding one Java UnityAdControl object and calling its
 * methods by name. The constructor hands that object the current Unity activity, an
 * AdControl2Listener proxy wrapping the C# listener, the params name and the test flag. From then
 * on, callbacks arrive through the proxy. Every other method is a direct call whose return value
 * is passed straight back.
 */
using PrideDex.Unity.AdControl2.API;
using PrideDex.Unity.AdControl2.Common;
using UnityEngine;

namespace PrideDex.Unity.AdControl2.Android
{
    internal class AndroidAdControl2Client : IAdControl2Client
    {
        /// <summary>
        /// Created once in the constructor and used by every method. Java methods are matched by
        /// string name, so renaming one on either side fails only at run time.
        /// </summary>
        private readonly AndroidJavaObject adControl;

        public AndroidAdControl2Client(IAdControl2Listener listener, string paramsName, bool test)
        {
            // The activity is read from the static currentActivity field of Unity's player class,
            // so construction needs a running Unity Android activity.
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            adControl = new AndroidJavaObject("com.pridedex.advertising.UnityAdControl", activity, new AdControl2Listener(listener), paramsName, test);
        }

        public bool displayAd()
        {
            return adControl.Call<bool>("displayAd");
        }

        public bool displayRewardedAd()
        {
            return adControl.Call<bool>("displayRewardedAd");
        }

        public bool isRewardedAdAvailable()
        {
            return adControl.Call<bool>("isRewardedAdAvailable");
        }

        public string getLastAdNets()
        {
            return adControl.Call<string>("getLastAdNets");
        }

        public string getVersion()
        {
            return adControl.Call<string>("getVersion");
        }

        public string getAdparamString(string key, string defaultValue)
        {
            return adControl.Call<string>("getAdparamString", key, defaultValue);
        }

        public int getAdparamInt(string key, int defaultValue)
        {
            // Both key and default go to Java, which decides what to return when the key is
            // absent.
            return adControl.Call<int>("getAdparamInt", key, defaultValue);
        }

        public bool getAdparamBool(string key, bool defaultValue)
        {
            return adControl.Call<bool>("getAdparamBool", key, defaultValue);
        }

        public string getAdparamArray(string key, string defaultValue)
        {
            return adControl.Call<string>("getAdparamArray", key, defaultValue);
        }

        public void setSound(bool sound)
        {
            adControl.Call("setSound", sound);
        }

        public void setLogging(bool log)
        {
            adControl.Call("setLogging", log);
        }

        public void setAdParamsTimeout(int timeout)
        {
            adControl.Call("setListenerTimeout", timeout);
        }

        public bool isAdDisplaying()
        {
            return adControl.Call<bool>("isAdDisplaying");
        }

        public bool isTimeForAd()
        {
            return adControl.Call<bool>("isTimeForAd");
        }

        public string getGender()
        {
            return adControl.Call<string>("getGender");
        }

        public string getAgeRange()
        {
            return adControl.Call<string>("getAgeRange");
        }

        public void showBanner(MWBannerAdPosition position)
        {
            // The enum is sent as its underlying int, so MWBannerAdPosition values must match the
            // numbers the Java showBanner expects.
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

        public void hideVolumeControl(bool hide)
        {
            // Nothing is called on the Java side, so the flag is ignored on Android.
            return;
        }

        public string getSourceNames()
        {
            return adControl.Call<string>("getSourceNames");
        }

        public bool requestAdFromSource(string source)
        {
            return adControl.Call<bool>("requestAdFromSource", source);
        }

        public bool displayAdFromSource(string source)
        {
            return adControl.Call<bool>("displayAdFromSource", source);
        }
    }
}
