using PrideDex.Unity.AdControl2.API;
using System.Linq;

namespace PrideDex.Unity.AdControl2.Common
{
	/// <summary>
	/// Platform-neutral surface; each platform client forwards these calls to its native ad
	/// library.
	/// </summary>
	internal interface IAdControl2Client
	{
		#region AdControl Methods

		//function to Display an Ad
		bool displayAd ();
		
		// Function to display rewarded ad
		bool displayRewardedAd ();
		
		// Function to check if the rewarded ad is available
		bool isRewardedAdAvailable ();
		
		// function to get last ad networks used
		string getLastAdNets ();
		
		//function to get AdControl version
		string getVersion ();
		
		// return Ad Control Params
		string getAdparamString(string key,string defaultValue);
		/// <summary>
		/// The default is returned when the key is not present in the remote ad settings.
		/// </summary>
		int getAdparamInt(string key,int defaultValue);
		bool getAdparamBool(string key,bool defaultValue);

		void setSound(bool sound);

		/// <summary>
		/// The array is returned as one string for the caller to split or parse.
		/// </summary>
		string getAdparamArray(string key,string defaultValue);
		
		// function to set AdControl logging
		void setLogging (bool log);
		
		// function to set AdControl param timeout
		void setAdParamsTimeout (int timeout);
		
		// check if ad is being displayed
		bool isAdDisplaying ();
		
		// check if it is time for an ad
		bool isTimeForAd();

		/// <summary>
		/// Demographic data comes from the native side as a string.
		/// </summary>
		string getGender();

		string getAgeRange();

		void showBanner (MWBannerAdPosition position);

		void clearBanner();

		/// <summary>
		/// Opt-in call for demographic ad targeting; nothing here undoes it.
		/// </summary>
		void allowDemographicAds();

		void hideVolumeControl(bool hide);
		
		// Get all source names
		string getSourceNames ();

		// Request an ad from an ad source
		bool requestAdFromSource (string source);

		// Request and display an ad from an ad source
		bool displayAdFromSource (string source);
		
		#endregion AdControl Methods
	}
}
