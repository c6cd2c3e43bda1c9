/*
 * Receives ad lifecycle events; the iOS client forwards each native callback to the matching Fire
 * method here.
 */
using UnityEngine;


namespace PrideDex.Unity.AdControl2.Common
{
	internal interface IAdControl2Listener
	{

		void FireAdDismissed ();
		
		void FireAdRewarded ();
		
		void FireAdParamsReady ();
		
		void FireAdDisplayTimeout ();
		
		void FireAdCrashData (string value, string key);

		void FireLogAdData (string json);

		void FireRequestError ();

		void FireRequestSuccess ();
	}
}
