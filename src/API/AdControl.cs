/*
 * Exposes a platform-neutral ad API to game code. The constructor asks AdControl2ClientFactory for
 * a client, and every public method forwards unchanged to that client. The client reports back
 * through the IAdControl2Listener methods at the bottom, which re-raise each report as a public
 * event with this object as sender. The client is fixed at construction and never replaced, so
 * each instance talks to one backend for its whole lifetime.
 */
using System;

using PrideDex.Unity.AdControl2.Android;
using PrideDex.Unity.AdControl2.Common;
using PrideDex.Unity.AdControl2.iOS;
using UnityEngine;

namespace PrideDex.Unity.AdControl2.API
{
    public class AdControl : IAdControl2Listener
    {
        /// <summary>
        /// Each event starts with an empty delegate, so the Fire methods below can invoke it
        /// without a null check even when nothing has subscribed.
        /// </summary>
        public event EventHandler<EventArgs> adDismissed = delegate { };
        public event EventHandler<EventArgs> adRewarded = delegate { };
        public event EventHandler<EventArgs> adParamsReady = delegate { };
        public event EventHandler<EventArgs> adDisplayTimeout = delegate { };
        /// <summary>
        /// Declared as EventArgs but raised with AdCrashDataEventArgs, and logAdData with
        /// AdDataEventArgs, so subscribers cast e to read the payload.
        /// </summary>
        public event EventHandler<EventArgs> adCrashData = delegate { };
        public event EventHandler<EventArgs> logAdData = delegate { };
        public event EventHandler<EventArgs> requestError = delegate { };
        public event EventHandler<EventArgs> requestSuccess = delegate { };

        /// <summary>
        /// Set once by the factory; it may be an inactive client that ignores every call and
        /// returns defaults.
        /// </summary>
        private readonly IAdControl2Client adc;

        /// <summary>
        /// Same as the three-argument constructor with test set to false.
        /// </summary>
        public AdControl(string paramsName, AdControlPlatforms platform)
        {
            // Passing this makes the instance the listener for every callback the chosen client
            // raises.
            adc = AdControl2ClientFactory.getAdControl2Client(this, paramsName, platform, false);
        }

        public AdControl(string paramsName, AdControlPlatforms platform, bool test)
        {
            adc = AdControl2ClientFactory.getAdControl2Client(this, paramsName, platform, test);
        }

        public void setLogging(bool log)
        {
            adc.setLogging(log);
        }

        /// <summary>
        /// On Android and in the inactive client this call has no effect.
        /// </summary>
        public void hideVolumeControl(bool hide)
        {
            adc.hideVolumeControl(hide);
        }

        /// <summary>
        /// On Android this reaches the Java method setListenerTimeout rather than one of the same
        /// name.
        /// </summary>
        public void setAdParamsTimeout(int timeout)
        {
            adc.setAdParamsTimeout(timeout);
        }

        public bool isAdDisplaying()
        {
            return adc.isAdDisplaying();
        }

        public bool isTimeForAd()
        {
            return adc.isTimeForAd();
        }

        public bool displayAd()
        {
            return adc.displayAd();
        }

        public bool displayRewardedAd()
        {
            return adc.displayRewardedAd();
        }

        public bool isRewardedAdAvailable()
        {
            return adc.isRewardedAdAvailable();
        }

        public string getLastAdNets()
        {
            return adc.getLastAdNets();
        }

        public string getVersion()
        {
            return adc.getVersion();
        }

        public string getGender()
        {
            return adc.getGender();
        }

        public string getAgeRange()
        {
            return adc.getAgeRange();
        }

        /// <summary>
        /// The getAdparam methods return defaultValue from the inactive client; otherwise the
        /// native side does the lookup.
        /// </summary>
        public string getAdparamString(string key, string defaultValue)
        {
            return adc.getAdparamString(key, defaultValue);
        }

        public int getAdparamInt(string key, int defaultValue)
        {
            return adc.getAdparamInt(key, defaultValue);
        }

        public bool getAdparamBool(string key, bool defaultValue)
        {
            return adc.getAdparamBool(key, defaultValue);
        }

        public string getAdparamArray(string key, string defaultValue)
        {
            return adc.getAdparamArray(key, defaultValue);
        }

        public void setSound(bool sound)
        {
            adc.setSound(sound);
        }

        public void showBanner(MWBannerAdPosition position)
        {
            adc.showBanner(position);
        }

        public void clearBanner()
        {
            adc.clearBanner();
        }

        public void allowDemographicAds()
        {
            adc.allowDemographicAds();
        }

        public string getSourceNames()
        {
            return adc.getSourceNames();
        }

        public bool requestAdFromSource(string source)
        {
            return adc.requestAdFromSource(source);
        }

        public bool displayAdFromSource(string source)
        {
            return adc.displayAdFromSource(source);
        }

        /// <summary>
        /// The listener methods are implemented explicitly, so code holding an AdControl cannot
        /// raise events; only a reference typed as IAdControl2Listener, such as the client's, can.
        /// </summary>
        void IAdControl2Listener.FireAdDismissed()
        {
            adDismissed(this, EventArgs.Empty);
        }

        void IAdControl2Listener.FireAdRewarded()
        {
            adRewarded(this, EventArgs.Empty);
        }

        void IAdControl2Listener.FireAdParamsReady()
        {
            adParamsReady(this, EventArgs.Empty);
        }

        void IAdControl2Listener.FireAdDisplayTimeout()
        {
            adDisplayTimeout(this, EventArgs.Empty);
        }

        void IAdControl2Listener.FireAdCrashData(string value, string key)
        {
            // Value and key are wrapped together so one handler receives both strings.
            adCrashData(this, new AdCrashDataEventArgs(value, key));
        }

        void IAdControl2Listener.FireLogAdData(string json)
        {
            logAdData(this, new AdDataEventArgs(json));
        }

        void IAdControl2Listener.FireRequestError()
        {
            requestError(this, EventArgs.Empty);
        }

        void IAdControl2Listener.FireRequestSuccess()
        {
            requestSuccess(this, EventArgs.Empty);
        }
    }
}
