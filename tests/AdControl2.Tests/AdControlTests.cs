using System;
using System.IO;
using System.Runtime.InteropServices;
using PrideDex.Unity.AdControl2;
using PrideDex.Unity.AdControl2.API;
using Xunit;

namespace AdControl2.Tests
{
    /// <summary>
    /// Jobs 1 to 9 on Android and iOS, through the public AdControl with the ad SDK stand-ins.
    /// </summary>
    public class AdControlTests
    {
        /// <summary>
        /// Fails the test at once if adParamsReady does not come within the 5000 ms default of
        /// waitForParams.
        /// </summary>
        private static Game started(AdControlPlatforms platform, bool test = false)
        {
            var game = new Game(platform, Game.Params, test);
            Assert.True(game.waitForParams());
            return game;
        }

        [Theory]
        [InlineData(AdControlPlatforms.Android)]
        [InlineData(AdControlPlatforms.iOS)]
        public void startBringsAdParamsReady(AdControlPlatforms platform)
        {
            var game = new Game(platform);
            Assert.True(game.waitForParams());
            // adParamsReady is not recorded in events, so a game that has just started has an
            // empty list.
            Assert.Empty(game.events);
        }

        [Theory]
        [InlineData(AdControlPlatforms.Android)]
        [InlineData(AdControlPlatforms.iOS)]
        public void adParamsGiveValuesOrTheDefault(AdControlPlatforms platform)
        {
            // With Game.Params, "title=Level=One" is split at its first '=', giving "Level=One".
            // "broken=12x" is not an int, so the default 7 comes back. "flag=yes" is neither true
            // nor false, so the default false comes back. Keys that are absent give their
            // defaults.
            AdControl ads = started(platform).ads;
            Assert.Equal("Level=One", ads.getAdparamString("title", "none"));
            Assert.Equal("none", ads.getAdparamString("subtitle", "none"));
            Assert.Equal(3, ads.getAdparamInt("maxAds", 7));
            Assert.Equal(7, ads.getAdparamInt("minAds", 7));
            Assert.Equal(7, ads.getAdparamInt("broken", 7));
            Assert.True(ads.getAdparamBool("bonus", false));
            Assert.True(ads.getAdparamBool("missing", true));
            Assert.False(ads.getAdparamBool("flag", false));
            Assert.Equal("1,2,3", ads.getAdparamArray("levels", "4"));
            Assert.Equal("4", ads.getAdparamArray("worlds", "4"));
        }

        [Theory]
        [InlineData(AdControlPlatforms.Android)]
        [InlineData(AdControlPlatforms.iOS)]
        public void interstitialComesFromTheFirstSource(AdControlPlatforms platform)
        {
            Game game = started(platform);
            Assert.True(game.ads.isTimeForAd());
            Assert.True(game.ads.displayAd());
            // Of sources=admob,unityads the first, admob, is used. An interstitial brings no
            // adRewarded.
            Assert.Equal(new[] { "logAdData {\"type\":\"interstitial\",\"source\":\"admob\",\"test\":false}", "adCrashData admob last_ad_net", "adDismissed" }, game.events);
            Assert.Equal("admob", game.ads.getLastAdNets());
        }

        [Theory]
        [InlineData(AdControlPlatforms.Android)]
        [InlineData(AdControlPlatforms.iOS)]
        public void withoutParamsNoAdIsShown(AdControlPlatforms platform)
        {
            // A null params text writes no file, so adParamsReady never comes and the 300 ms wait
            // runs out. displayAd then raises only adDisplayTimeout.
            var game = new Game(platform, null);
            Assert.False(game.waitForParams(300));
            Assert.False(game.ads.isTimeForAd());
            Assert.False(game.ads.isRewardedAdAvailable());
            Assert.False(game.ads.displayAd());
            Assert.Equal(new[] { "adDisplayTimeout" }, game.events);
        }

        [Theory]
        [InlineData(AdControlPlatforms.Android)]
        [InlineData(AdControlPlatforms.iOS)]
        public void rewardedAdRewardsThenDismisses(AdControlPlatforms platform)
        {
            Game game = started(platform, true);
            Assert.True(game.ads.isRewardedAdAvailable());
            Assert.True(game.ads.displayRewardedAd());
            // Starting with test set to true shows up in the logged JSON as "test":true.
            Assert.Equal(new[] { "logAdData {\"type\":\"rewarded\",\"source\":\"admob\",\"test\":true}", "adCrashData admob last_ad_net", "adRewarded", "adDismissed" }, game.events);
        }

        [Theory]
        [InlineData(AdControlPlatforms.Android)]
        [InlineData(AdControlPlatforms.iOS)]
        public void bannerIsDisplayedUntilCleared(AdControlPlatforms platform)
        {
            Game game = started(platform);
            Assert.False(game.ads.isAdDisplaying());
            game.ads.showBanner(MWBannerAdPosition.BottomCenter);
            // MWBannerAdPosition.BottomCenter reaches the SDK as position 5.
            Assert.Equal(new[] { "logAdData {\"type\":\"banner\",\"position\":5,\"test\":false}" }, game.events);
            Assert.True(game.ads.isAdDisplaying());
            game.ads.clearBanner();
            Assert.False(game.ads.isAdDisplaying());
        }

        [Theory]
        [InlineData(AdControlPlatforms.Android)]
        [InlineData(AdControlPlatforms.iOS)]
        public void adsComeFromANamedSource(AdControlPlatforms platform)
        {
            Game game = started(platform);
            Assert.Equal("admob,unityads", game.ads.getSourceNames());
            Assert.True(game.ads.requestAdFromSource("unityads"));
            Assert.False(game.ads.requestAdFromSource("mopub"));
            Assert.False(game.ads.displayAdFromSource("mopub"));
            Assert.True(game.ads.displayAdFromSource("unityads"));
            // Each request or display for mopub, which is not listed, raises requestError. Only
            // the display from unityads changes the last ad net.
            Assert.Equal(new[] { "requestSuccess", "requestError", "requestError", "logAdData {\"type\":\"interstitial\",\"source\":\"unityads\",\"test\":false}", "adCrashData unityads last_ad_net", "adDismissed" }, game.events);
            Assert.Equal("unityads", game.ads.getLastAdNets());
        }

        [Theory]
        [InlineData(AdControlPlatforms.Android)]
        [InlineData(AdControlPlatforms.iOS)]
        public void demographicsComeOnlyOnceAllowed(AdControlPlatforms platform)
        {
            AdControl ads = started(platform).ads;
            // Gender and age range stay empty until allowDemographicAds is called; after that they
            // come from the params file.
            Assert.Equal(new[] { "", "" }, new[] { ads.getGender(), ads.getAgeRange() });
            ads.allowDemographicAds();
            Assert.Equal(new[] { "female", "25-34" }, new[] { ads.getGender(), ads.getAgeRange() });
        }

        /// <summary>
        /// Android's timeout call has its Java name, and hideVolumeControl never reaches it.
        /// </summary>
        [Theory]
        [InlineData(AdControlPlatforms.Android, "AdControl: setLogging true|AdControl: setSound false|AdControl: setListenerTimeout 7")]
        [InlineData(AdControlPlatforms.iOS, "AdControl: SetACLogging true|AdControl: SetACSound false|AdControl: SetAdParamsTimeout 7|AdControl: HideVolumeControl true")]
        public void settingsReachTheSdk(AdControlPlatforms platform, string lines)
        {
            // On Android, hideVolumeControl prints nothing and setAdParamsTimeout logs as
            // setListenerTimeout; on iOS all four calls appear under other names. Once logging is
            // off, neither setLogging(false) nor setSound(true) prints.
            AdControl ads = started(platform).ads;
            string output = standardOutput(() =>
            {
                ads.setLogging(true);
                ads.setSound(false);
                ads.setAdParamsTimeout(7);
                ads.hideVolumeControl(true);
                ads.setLogging(false);
                ads.setSound(true);
            });
            Assert.Equal(lines.Split('|'), output.Split('\n', StringSplitOptions.RemoveEmptyEntries));
        }

        [Theory]
        [InlineData(AdControlPlatforms.Android)]
        [InlineData(AdControlPlatforms.iOS)]
        public void versionIsTheSdks(AdControlPlatforms platform)
        {
            Assert.Equal("AdControl stand-in 1.0", started(platform).ads.getVersion());
        }

        /// <summary>
        /// These libc calls let standardOutput capture file descriptor 1, which native code writes
        /// to without going through Console.
        /// </summary>
        [DllImport("libc")] private static extern int dup(int fd);
        [DllImport("libc")] private static extern int dup2(int fd, int fd2);
        [DllImport("libc")] private static extern int open(string path, int flags);
        [DllImport("libc")] private static extern int close(int fd);

        /// <summary>
        /// What the action writes to standard output: through Console (the Android stand-in) and
        /// to file descriptor 1 (the native iOS stand-in).
        /// </summary>
        private static string standardOutput(Action action)
        {
            // dup(1) keeps the real stdout. The temp file is opened write-only and copied onto
            // descriptor 1, and its own descriptor is closed, so writes to 1 go to the file.
            // Opening with flag 1 and no create flag works because GetTempFileName has already
            // created the file. Console is swapped for a StringWriter as well. The finally block
            // restores both even when the action throws.
            string file = Path.GetTempFileName();
            var console = new StringWriter();
            TextWriter consoleBefore = Console.Out;
            int stdoutBefore = dup(1);
            int fd = open(file, 1 /* O_WRONLY */);
            dup2(fd, 1);
            close(fd);
            Console.SetOut(console);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(consoleBefore);
                dup2(stdoutBefore, 1);
                close(stdoutBefore);
            }
            // Console text always comes before descriptor text here, whatever order the two were
            // written in.
            return console.ToString() + File.ReadAllText(file);
        }
    }
}
