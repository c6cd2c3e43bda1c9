/*
 * Checks that AdControl does nothing when the platform is None, or when Application.isEditor is
 * set on Android or iOS, even though Game writes a full params file. Every call gives false, an
 * empty string or the caller's default, and no event fires, not even adParamsReady.
 */
using PrideDex.Unity.AdControl2;
using PrideDex.Unity.AdControl2.API;
using UnityEngine;
using Xunit;

namespace AdControl2.Tests
{
    public class InactiveTests
    {
        /// <summary>
        /// Job 10: with a params file that a native SDK would read, nothing native answers.
        /// </summary>
        [Theory]
        [InlineData(AdControlPlatforms.None, false)]
        [InlineData(AdControlPlatforms.Android, true)]
        [InlineData(AdControlPlatforms.iOS, true)]
        public void editorOrNoPlatformTouchesNoSdk(AdControlPlatforms platform, bool editor)
        {
            // isEditor is shared static state, so it is set only for this case and reset in
            // finally.
            Application.isEditor = editor;
            try
            {
                var game = new Game(platform);
                AdControl ads = game.ads;
                ads.setLogging(true);
                ads.setSound(false);
                ads.setAdParamsTimeout(5);
                ads.hideVolumeControl(true);
                ads.allowDemographicAds();
                ads.showBanner(MWBannerAdPosition.BottomCenter);
                Assert.False(ads.isAdDisplaying());
                ads.clearBanner();
                Assert.False(ads.isTimeForAd());
                Assert.False(ads.displayAd());
                Assert.False(ads.isRewardedAdAvailable());
                Assert.False(ads.displayRewardedAd());
                Assert.False(ads.requestAdFromSource("admob"));
                Assert.False(ads.displayAdFromSource("admob"));
                Assert.Equal(new[] { "", "", "", "", "" }, new[] { ads.getLastAdNets(), ads.getVersion(), ads.getGender(), ads.getAgeRange(), ads.getSourceNames() });
                // The params file holds gender=female, maxAds=3, bonus=true and levels, yet every
                // default comes back, so the file was never read.
                Assert.Equal("male", ads.getAdparamString("gender", "male"));
                Assert.Equal(7, ads.getAdparamInt("maxAds", 7));
                Assert.False(ads.getAdparamBool("bonus", false));
                Assert.Equal("4", ads.getAdparamArray("levels", "4"));
                Assert.False(game.waitForParams(300));
                Assert.Empty(game.events);
            }
            finally
            {
                Application.isEditor = false;
            }
        }
    }
}
