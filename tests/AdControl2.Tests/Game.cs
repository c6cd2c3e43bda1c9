using System.Collections.Generic;
using System.IO;
using System.Threading;
using PrideDex.Unity.AdControl2;
using PrideDex.Unity.AdControl2.API;

// The tests share static state: Application.isEditor, the iOS client's instance, the iOS stand-in's globals.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace AdControl2.Tests
{
    /// <summary>
    /// Plays the game's part: writes a params file, builds an AdControl and records its events,
    /// adParamsReady apart, since it comes from another thread.
    /// </summary>
    sealed class Game
    {
        public const string Params = "sources=admob,unityads\ngender=female\nage_range=25-34\nmaxAds=3\nbonus=true\n"
            + "levels=1,2,3\ntitle=Level=One\nbroken=12x\nflag=yes\nthis line has no key\n";

        public readonly AdControl ads;
        public readonly List<string> events = new List<string>();
        private readonly ManualResetEventSlim paramsReady = new ManualResetEventSlim();

        /// <summary>
        /// With paramsText null no params file is written.
        /// </summary>
        public Game(AdControlPlatforms platform, string paramsText = Params, bool test = false)
        {
            string paramsName = Path.Combine(Directory.CreateTempSubdirectory().FullName, "adparams");
            if (paramsText != null)
            {
                File.WriteAllText(paramsName + ".txt", paramsText);
            }
            ads = test ? new AdControl(paramsName, platform, true) : new AdControl(paramsName, platform);
            ads.adParamsReady += (s, e) => paramsReady.Set();
            ads.adDismissed += (s, e) => events.Add("adDismissed");
            ads.adRewarded += (s, e) => events.Add("adRewarded");
            ads.adDisplayTimeout += (s, e) => events.Add("adDisplayTimeout");
            ads.adCrashData += (s, e) => events.Add("adCrashData " + ((AdCrashDataEventArgs)e).value + " " + ((AdCrashDataEventArgs)e).key);
            ads.logAdData += (s, e) => events.Add("logAdData " + ((AdDataEventArgs)e).json);
            ads.requestError += (s, e) => events.Add("requestError");
            ads.requestSuccess += (s, e) => events.Add("requestSuccess");
        }

        public bool waitForParams(int milliseconds = 5000)
        {
            return paramsReady.Wait(milliseconds);
        }
    }
}
