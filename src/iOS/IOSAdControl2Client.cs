/*
 * Connects the shared ad-control interface to a native iOS library that is linked into the app
 * binary, which is what the "__Internal" import name refers to. The constructor stores the client
 * in a static field, starts the native library with a params name and a test flag, and then
 * registers eight static callbacks. Each interface method passes its arguments straight to its
 * native export, with no checking or caching on the managed side. Native events return through the
 * static callbacks, which reach the listener through the static instance, so only the most
 * recently constructed client receives events.
 */
using PrideDex.Unity.AdControl2.API;
using PrideDex.Unity.AdControl2.Common;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;

namespace PrideDex.Unity.AdControl2.iOS
{
	internal class IOSAdControl2Client: IAdControl2Client
	{
		
		#region Import from iOS native library
		
		/// <summary>
		/// Native code matches the callback arguments by position, not by name, so their order must
		/// match the native signature.
		/// </summary>
		[DllImport ("__Internal")]
		internal static extern void AdControlSetCallbacks (
			ADCadDismissedCallback adDismissedCallback, 
			ADCadRewardedCallback adRewardedCallback, 
			ADCadParamsReadyCallback adParamsReadyCallback, 
			ADCadDisplayTimeoutCallback adDisplayTimeoutCallback,
			ADCadCrashDataCallback adCrashDataCallback,
			ADCadLogDataCallback adLogDataCallback,
			ADCrequestErrorCallback requestErrorCallback,
			ADCrequestSuccessCallback requestSuccessCallback
			);
		//function to start Ad Control
		[DllImport ("__Internal")]
		internal static extern void StartAdControl (
			string appName, 
			bool test
			);

		// function to set AdControl logging
		[DllImport ("__Internal")]
		internal static extern void SetACLogging (bool log);
		
		// function to hide the volume control
		[DllImport ("__Internal")]
		internal static extern void HideVolumeControl (bool hide);

		// function to set AdControl sound
		[DllImport ("__Internal")]
		internal static extern void SetACSound (bool sound);
		
		/// <summary>
		/// The timeout is not range-checked here; native code receives the value exactly as given.
		/// </summary>
		[DllImport ("__Internal")]
		internal static extern void SetAdParamsTimeout (int timeout);
		
		// function to Display an Ad
		[DllImport ("__Internal")]
		internal static extern bool DisplayAd ();
		
		// Function to display rewarded ad
		[DllImport ("__Internal")]
		internal static extern bool DisplayRewardedAd ();
		
		// Function to check if the rewarded ad is available
		[DllImport ("__Internal")]
		internal static extern bool IsRewardedAdAvailable ();

		[DllImport ("__Internal")]
		internal static extern string GetLastAdNets ();

		// function to get Ad Control version
		[DllImport ("__Internal")]
		internal static extern string GetACVersion ();

		/// <summary>
		/// The param getters pass the caller's default along with the key, so any fallback to that
		/// default happens in native code, not here.
		/// </summary>
		[DllImport ("__Internal")]
		internal static extern string getParamString(String key, String defaultValue);
		
		[DllImport ("__Internal")]
		internal static extern int getParamInt (String key, int defaultValue);
		
		[DllImport ("__Internal")]
		internal static extern bool getParamBool(String key, bool defaultValue);
		
		/// <summary>
		/// Array params arrive as one string, and this class does not split them into elements.
		/// </summary>
		[DllImport ("__Internal")]
		internal static extern string getParamArray(String key, String defaultValue);

		[DllImport ("__Internal")]
		internal static extern bool IsAdDisplaying ();

		[DllImport ("__Internal")]
		internal static extern bool IsTimeForAd ();

		[DllImport ("__Internal")]
		internal static extern string GetGender ();

		[DllImport ("__Internal")]
		internal static extern string GetAgeRange ();

		/// <summary>
		/// The position is a plain int, so the declaration order of the managed enum decides the
		/// values that native code sees.
		/// </summary>
		[DllImport ("__Internal")]
		internal static extern void ShowBanner (int position);

		[DllImport ("__Internal")]
		internal static extern void ClearBanner ();

		[DllImport ("__Internal")]
		internal static extern void AllowDemographicAds();

		[DllImport ("__Internal")]
		internal static extern string GetACSourceNames ();

		[DllImport ("__Internal")]
		internal static extern bool RequestAdFromSource (string source);

		[DllImport ("__Internal")]
		internal static extern bool DisplayAdFromSource (string source);

		internal delegate void ADCadDismissedCallback();
		
		internal delegate void ADCadRewardedCallback();
		
		internal delegate void ADCadParamsReadyCallback();
		
		internal delegate void ADCadDisplayTimeoutCallback();
		
		/// <summary>
		/// Crash data arrives as value first and key second, the reverse of the usual key-value
		/// order.
		/// </summary>
		internal delegate void ADCadCrashDataCallback(string value, string key);

		internal delegate void ADCadLogDataCallback(string json);

		internal delegate void ADCrequestErrorCallback();

		internal delegate void ADCrequestSuccessCallback();

		#endregion

		/// <summary>
		/// The target of every forwarded event; it is set once in the constructor and read by the
		/// static callbacks through instance.
		/// </summary>
		private readonly IAdControl2Listener adControlListener;

		/// <summary>
		/// This field is static because the callbacks are static and have no other way to reach an
		/// object. A second constructor call replaces it, which sends all later events to the newer
		/// listener.
		/// </summary>
		private static IOSAdControl2Client instance;

		public IOSAdControl2Client(IAdControl2Listener listener, string paramsName, bool test)
		{
			// The instance and listener are assigned before startup and callback registration, so
			// any callback that arrives after registration finds both already set.
			instance = this;
			adControlListener = listener;

			// Callbacks are registered only after startup, so the listener receives events only
			// once the next line has run.
			StartAdControl(paramsName, test);

			// The method groups convert here to the native delegate types. Each target is static,
			// as MonoPInvokeCallback requires for methods called from native code under
			// ahead-of-time compilation.
			AdControlSetCallbacks(adDismissed, adRewarded, adParamsReady, adDisplayTimeout, adCrashData, adLogData, requestError, requestSuccess);
		}
		
		#region IAdControl2Client implementation
		
		public void setAdParamsTimeout (int timeout)
		{
			SetAdParamsTimeout (timeout);
		}
		
		public void setLogging(bool log)
		{
			SetACLogging(log);
		}
		
		public bool isAdDisplaying ()
		{
			return IsAdDisplaying();
		}
		
		public bool isTimeForAd() 
		{
			return IsTimeForAd();
		}
		
		public bool displayAd ()
		{
			return DisplayAd ();
		}
		
		public bool displayRewardedAd ()
		{
			return DisplayRewardedAd ();
		}
		
		public bool isRewardedAdAvailable ()
		{
			return IsRewardedAdAvailable ();
		}

		public string getLastAdNets()
		{
			return GetLastAdNets ();
		}
		
		public string getVersion ()
		{
			return GetACVersion ();
		}

		public string getGender()
		{
			return GetGender ();
		}

		public string getAgeRange()
		{
			return GetAgeRange ();
		}

		public string getAdparamString(string key, string defaultValue)
		{
			return getParamString (key, defaultValue);
		}
		
		public int getAdparamInt(string key, int defaultValue)
		{
			return getParamInt (key, defaultValue);
		}
		
		public bool getAdparamBool(string key, bool defaultValue)
		{
			return getParamBool (key, defaultValue);
		}

		public void setSound(bool sound)
		{
			SetACSound (sound);
		}
		
		public string getAdparamArray(string key, string defaultValue)
		{
			return getParamArray (key, defaultValue);
		}

		public void showBanner (MWBannerAdPosition position)
		{
			// Sends the enum's ordinal: BottomCenter is the sixth member, so native code receives
			// 5. Reordering the enum changes every value sent.
			ShowBanner ((int)position);
		}

		public void clearBanner()
		{
			ClearBanner ();
		}

		public void allowDemographicAds()
		{
			AllowDemographicAds ();
		}

		public void hideVolumeControl(bool hide)
		{
			HideVolumeControl (hide);
		}
		
		/// <summary>
		/// The source names come back as one string, and splitting them is left to the caller.
		/// </summary>
		public string getSourceNames ()
		{
			return GetACSourceNames ();
		}

		public bool requestAdFromSource (string source)
		{
			return RequestAdFromSource (source);
		}

		public bool displayAdFromSource(string source)
		{
			return DisplayAdFromSource (source);
		}
		
		#endregion

		[MonoPInvokeCallback(typeof(ADCadDismissedCallback))]
		private static void adDismissed()
		{
			instance.adControlListener.FireAdDismissed();
		}

		[MonoPInvokeCallback(typeof(ADCadRewardedCallback))]
		private static void adRewarded()
		{
			instance.adControlListener.FireAdRewarded();
		}

		[MonoPInvokeCallback(typeof(ADCadParamsReadyCallback))]
		private static void adParamsReady()
		{
			instance.adControlListener.FireAdParamsReady();
		}

		[MonoPInvokeCallback(typeof(ADCadDisplayTimeoutCallback))]
		private static void adDisplayTimeout()
		{
			instance.adControlListener.FireAdDisplayTimeout();
		}

		/// <summary>
		/// Value and key are forwarded in the order native code supplies them, which matches the
		/// listener's value-first parameters.
		/// </summary>
		[MonoPInvokeCallback(typeof(ADCadCrashDataCallback))]
		private static void adCrashData(string value, string key)
		{
			instance.adControlListener.FireAdCrashData(value, key);
		}

		/// <summary>
		/// The JSON text is passed on to the listener without being parsed.
		/// </summary>
		[MonoPInvokeCallback(typeof(ADCadLogDataCallback))]
		private static void adLogData(string json)
		{ 
			instance.adControlListener.FireLogAdData(json);
		}

		/// <summary>
		/// Neither request callback carries a payload, so the listener cannot tell from them which
		/// source the result belongs to.
		/// </summary>
		[MonoPInvokeCallback(typeof(ADCrequestErrorCallback))]
		private static void requestError()
		{ 
			instance.adControlListener.FireRequestError();
		}

		[MonoPInvokeCallback(typeof(ADCrequestSuccessCallback))]
		private static void requestSuccess()
		{ 
			instance.adControlListener.FireRequestSuccess();
		}
	}
}
