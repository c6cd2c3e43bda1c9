/*
 * Picks the ad backend. Inside the Unity editor it always returns an InactiveClient, whatever
 * platform was requested. Android and iOS get their native wrappers, which receive the listener,
 * params name and test flag. Any other platform value also falls back to InactiveClient.
 */
using PrideDex.Unity.AdControl2.Android;
using PrideDex.Unity.AdControl2.Common;
using PrideDex.Unity.AdControl2.iOS;
using UnityEngine;

namespace PrideDex.Unity.AdControl2
{
    internal class AdControl2ClientFactory
    {
        internal static IAdControl2Client getAdControl2Client(IAdControl2Listener listener, string paramsName, AdControlPlatforms platform, bool test)
        {
            if (Application.isEditor)
            {
                return new InactiveClient(listener);
            }
            if (platform == AdControlPlatforms.Android)
            {
                return new AndroidAdControl2Client(listener, paramsName, test);
            }
            else if (platform == AdControlPlatforms.iOS)
            {
                return new IOSAdControl2Client(listener, paramsName, test);
            }
            return new InactiveClient(listener);
        }
    }
}
