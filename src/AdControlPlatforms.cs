/*
 * Identifies which mobile platform, if any, the ad control targets.
 */
namespace PrideDex.Unity.AdControl2
{
	public enum AdControlPlatforms
	{
		None,
		Android,
		iOS
	}
}
