/*
 * Boots the game through Start.BootScene.Build and checks what StartGame sets up in its first
 * frames: the global flags in Pub, the language, the level table and the splash logo's fade. The
 * fade test measures alpha at set times: near 0 at the start, 0.5 after 0.75 s, 1 at 2.25 s and 0
 * at 4.05 s. At 4.05 s the loading text shows and Select is the only scene requested. The other
 * tests change one input each, either a cloud flag file in Folder or a Steam client run through
 * Host.RunSteam, and check which globals follow it.
 */
using System.IO;
using StandIn;
using Steamworks;
using Xunit;

namespace Tests
{
    public class BootTests : GameTest
    {
        // B1: a new user without Steam sees the logo fade in, hold and fade out, then "Loading" and the Select scene.
        [Fact]
        public void SplashWithoutSteamShowsLoadingAndRequestsSelect()
        {
            StartGame start = Start.BootScene.Build();

            Host.Frame();
            Assert.True(Pub.g_hack);
            Assert.True(Pub.g_basedOnCloud);
            Assert.Equal("english", Pub.g_curLanguage);
            // Level key "3" maps to scene 1_3, which confirms that the level config was loaded
            // during the first frame.
            Assert.Equal("1_3", Pub.g_levelConfig.GetItem("3").Scene);
            Assert.InRange(start.logo.color.a, 0f, 0.05f);

            Host.Run(0.75f);
            Assert.Equal(0.5f, start.logo.color.a, 1);
            Host.Run(1.5f);
            Assert.Equal(1f, start.logo.color.a, 2);
            Assert.False(start.txtLoading.gameObject.activeSelf);
            Assert.Empty(Host.RequestedScenes);

            Host.Run(1.8f);
            Assert.Equal(0f, start.logo.color.a, 2);
            Assert.True(start.txtLoading.gameObject.activeSelf);
            Assert.Equal("Loading...", start.txtLoading.text);
            Assert.Equal(new[] { "Select" }, Host.RequestedScenes);
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>
        /// The file holds the literal text false, and g_basedOnCloud is then expected false. In the
        /// first test, where no file is written, it is true.
        /// </summary>
        [Fact]
        public void CloudFileHoldingFalseTurnsCloudSavesOff()
        {
            File.WriteAllText(Path.Combine(Folder, "based_on_cloud.txt"), "false");
            Start.BootScene.Build();

            Host.Frame();

            Assert.False(Pub.g_basedOnCloud);
        }

        // B1 with Steam: Traditional Chinese falls back to Simplified, and the stats the client answers fill the
        // achievement counters.
        [Fact]
        public void SteamLanguageAndStatsAreTakenOver()
        {
            // Steam reports the language tchinese here. Two frames are stepped before checking,
            // whereas the test without Steam steps one.
            Host.RunSteam("tchinese", 76561190000000001, "Ann", 76561190000000001);
            Host.SteamStats["stat_achievement_1"] = 1;
            Host.SteamStats["stat_achievement_2"] = 0;
            Host.SteamStats["stat_achievement_3"] = 1;
            StartGame start = Start.BootScene.Build();

            Host.Frame();
            Host.Frame();

            Assert.False(Pub.g_hack);
            Assert.Equal("schinese", Pub.g_curLanguage);
            Assert.Equal(1, Pub.g_achivement_1);
            Assert.Equal(0, Pub.g_achivement_2);
            Assert.Equal(1, Pub.g_achivement_3);

            // After 4.1 s the loading text is the Simplified Chinese string, matching the language
            // the game fell back to.
            Host.Run(4.1f);
            Assert.Equal("加载中...", start.txtLoading.text);
        }
    }
}
