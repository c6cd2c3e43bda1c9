// Stand-in for the Java class com.unity3d.player.UnityPlayer: only the game's current activity.
namespace com.unity3d.player
{
    public class UnityPlayer
    {
        /// <summary>
        /// A plain object standing for the game's activity.
        /// </summary>
        public static object currentActivity = new object();
    }
}
