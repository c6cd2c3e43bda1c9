/*
 * Screen anchor positions for a banner; the iOS client sends each member's ordinal to native code.
 */
namespace PrideDex.Unity.AdControl2.API
{
	public enum MWBannerAdPosition
	{
		TopLeft,
		TopCenter,
		TopRight,
		Centered,
		BottomLeft,
		BottomCenter,
		BottomRight,
	}
}
