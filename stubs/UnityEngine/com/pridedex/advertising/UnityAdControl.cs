// Stand-in for the Java ad SDK class com.pridedex.advertising.UnityAdControl, which the Android
// client drives through Unity's JNI bridge. No ads are fetched or shown: the ad params come from
// the text file <paramsName>.txt, and "showing" an ad fires the events a real ad would.
// It behaves as the iOS stand-in (stubs/ios) does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

namespace com.pridedex.advertising
{
    public class UnityAdControl
    {
        private const string version = "AdControl stand-in 1.0";

        private readonly AndroidJavaProxy listener;
        private readonly bool test;
        /// <summary>
        /// Null when the params file was not there: the params are then never ready.
        /// </summary>
        private readonly Dictionary<string, string> adParams;
        private bool logging;
        private bool bannerShown;
        private bool demographics;
        private string lastAdNets = "";

        public UnityAdControl(object activity, AndroidJavaProxy listener, string paramsName, bool test)
        {
            this.listener = listener;
            this.test = test;
            if (File.Exists(paramsName + ".txt"))
            {
                adParams = new Dictionary<string, string>();
                foreach (string line in File.ReadAllLines(paramsName + ".txt").Where(l => l.Contains("=")))
                {
                    int eq = line.IndexOf('=');
                    adParams[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
            }
            // A real SDK fetches the params over the network; here they are ready a little later,
            // on a thread of their own, once the game has subscribed.
            new Thread(() =>
            {
                Thread.Sleep(100);
                if (adParams != null)
                {
                    listener.Invoke("adParamsReady", new object[0]);
                }
            }) { IsBackground = true }.Start();
        }

        private void log(string name, params object[] args)
        {
            if (logging)
            {
                Console.WriteLine(string.Join(" ", new object[] { "AdControl:", name }.Concat(args).Select(format)));
            }
        }

        private static string format(object arg)
        {
            return arg is bool b ? (b ? "true" : "false") : Convert.ToString(arg);
        }

        private string param(string key)
        {
            string value = null;
            adParams?.TryGetValue(key, out value);
            return value;
        }

        private string[] sources()
        {
            string value = param("sources");
            return string.IsNullOrEmpty(value) ? new string[0] : value.Split(',');
        }

        private void show(string type, string source)
        {
            lastAdNets = source;
            listener.Invoke("logAdData", new object[] { "{\"type\":\"" + type + "\",\"source\":\"" + source + "\",\"test\":" + format(test) + "}" });
            listener.Invoke("adCrashData", new object[] { source, "last_ad_net" });
            if (type == "rewarded")
            {
                listener.Invoke("adRewarded", new object[0]);
            }
            listener.Invoke("adDismissed", new object[0]);
        }

        private bool display(string type)
        {
            if (adParams == null)
            {
                listener.Invoke("adDisplayTimeout", new object[0]);
                return false;
            }
            string[] names = sources();
            if (names.Length == 0)
            {
                return false;
            }
            show(type, names[0]);
            return true;
        }

        public bool displayAd()
        {
            log("displayAd");
            return display("interstitial");
        }

        public bool displayRewardedAd()
        {
            log("displayRewardedAd");
            return display("rewarded");
        }

        public bool isRewardedAdAvailable()
        {
            log("isRewardedAdAvailable");
            return sources().Length > 0;
        }

        public bool isTimeForAd()
        {
            log("isTimeForAd");
            return adParams != null;
        }

        public string getLastAdNets()
        {
            log("getLastAdNets");
            return lastAdNets;
        }

        public string getVersion()
        {
            log("getVersion");
            return version;
        }

        public string getAdparamString(string key, string defaultValue)
        {
            log("getAdparamString", key, defaultValue);
            return param(key) ?? defaultValue;
        }

        public int getAdparamInt(string key, int defaultValue)
        {
            log("getAdparamInt", key, defaultValue);
            return int.TryParse(param(key), out int value) ? value : defaultValue;
        }

        public bool getAdparamBool(string key, bool defaultValue)
        {
            log("getAdparamBool", key, defaultValue);
            string value = param(key);
            return value == "true" || (value != "false" && defaultValue);
        }

        public string getAdparamArray(string key, string defaultValue)
        {
            log("getAdparamArray", key, defaultValue);
            return param(key) ?? defaultValue;
        }

        public void setSound(bool sound)
        {
            log("setSound", sound);
        }

        public void setLogging(bool log)
        {
            logging = log;
            this.log("setLogging", log);
        }

        public void setListenerTimeout(int timeout)
        {
            log("setListenerTimeout", timeout);
        }

        public void showBanner(int position)
        {
            log("showBanner", position);
            bannerShown = true;
            listener.Invoke("logAdData", new object[] { "{\"type\":\"banner\",\"position\":" + position + ",\"test\":" + format(test) + "}" });
        }

        public void clearBanner()
        {
            log("clearBanner");
            bannerShown = false;
        }

        public bool isAdDisplaying()
        {
            log("isAdDisplaying");
            return bannerShown;
        }

        public void allowDemographicAds()
        {
            log("allowDemographicAds");
            demographics = true;
        }

        public string getGender()
        {
            log("getGender");
            return demographics ? param("gender") ?? "" : "";
        }

        public string getAgeRange()
        {
            log("getAgeRange");
            return demographics ? param("age_range") ?? "" : "";
        }

        public string getSourceNames()
        {
            log("getSourceNames");
            return param("sources") ?? "";
        }

        public bool requestAdFromSource(string source)
        {
            log("requestAdFromSource", source);
            bool listed = sources().Contains(source);
            listener.Invoke(listed ? "requestSuccess" : "requestError", new object[0]);
            return listed;
        }

        public bool displayAdFromSource(string source)
        {
            log("displayAdFromSource", source);
            if (!sources().Contains(source))
            {
                listener.Invoke("requestError", new object[0]);
                return false;
            }
            show("interstitial", source);
            return true;
        }
    }
}
