// Stand-in for Unity's Application class: only the member that the plug-in reads.
namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// False, as in a player build, unless the host (the example or a test) sets it.
        /// </summary>
        public static bool isEditor { get; set; }
    }
}
