/*
 * Receives callbacks from the Java side of the ad library and forwards each one to the
 * IAdControl2Listener given at construction. The base constructor names the Java interface this
 * proxy implements. Unity routes each Java call to the C# method with the same name, so these
 * private methods run even though no C# code calls them.
 */
using PrideDex.Unity.AdControl2.Common;
using UnityEngine;

namespace PrideDex.Unity.AdControl2.Android
{
	class AdControl2Listener : AndroidJavaProxy
	{
		private readonly IAdControl2Listener listener;

        internal AdControl2Listener(IAdControl2Listener listener) : base("com.pridedex.advertising.UnityAdControlListener")
		{
			this.listener = listener;
		}

		private void adDismissed()
		{
			listener.FireAdDismissed();
		}

		private void adRewarded()
		{
			listener.FireAdRewarded();
		}

		private void adParamsReady()
		{
			listener.FireAdParamsReady();
		}

		private void adDisplayTimeout()
		{
			listener.FireAdDisplayTimeout();
		}

		private void adCrashData(string value, string key)
		{
			listener.FireAdCrashData(value, key);
		}

		private void logAdData(string json)
		{
			listener.FireLogAdData(json);
		}

		private void requestError()
		{
			listener.FireRequestError();
		}

		private void requestSuccess()
		{
			listener.FireRequestSuccess();
		}
	}
}
