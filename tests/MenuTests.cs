/*
 * Drives the main menu, options, reset and full-version scenes through a fresh Play per test,
 * giving it text commands and checking reported lines, label texts, object positions and stored
 * preferences. Each Play writes its own preferences file, so options stored by one test do not
 * reach another. Find and Label look objects up by name in the loaded scene, and waits let intros,
 * fades and slides finish before the next check.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void MainMenuStoresTheDefaultOptionsAndSlidesInWithItsSound()
        {
            var play = new Play();
            // Three seconds let the menu's intro finish; Run returns only the lines produced by
            // these three commands.
            string shown = play.Run("wait 3", "show", "prefs");
            Assert.Contains("PlayGame \"Play\" font 60 at (400, 300)", shown);
            // The preferences file starts empty here, yet the menu stores all three options as
            // "True".
            Assert.Contains("Options_CountdownEnabled = \"True\"\nOptions_TipsEnabled = \"True\"\nOptions_TrajectoryIndicatorEnabled = \"True\"", shown);
            Assert.Contains("sound: GUI (whoosh)", shown);
            Assert.Contains("loaded: LevelSelect", play.Run("tap PlayGame", "wait 1"));
        }

        [Theory]
        [InlineData("tap Options", "loaded: Options")]
        [InlineData("click Options", "loaded: Options")]
        [InlineData("tap BuyInfo", "url: https://play.google.com/store/apps/details?id=YOUR_APP_ID")]
        [InlineData("tap Quit", "quit")]
        [InlineData("key Escape", "quit")]
        public void MainMenuButtonsActAfterTheOverlayFadesOut(string command, string outcome)
        {
            var play = new Play();
            play.Run("wait 3", command);
            // Quit and Options report their outcome only after the overlay fades, while BuyInfo
            // and Escape report at once. For example, "key Escape" adds "quit" straight away, but
            // "tap Quit" adds it only after the next wait.
            bool waitsForFade = command.EndsWith("Quit") || command.EndsWith("Options");
            Assert.Equal(!waitsForFade, play.Lines.Contains(outcome));
            // One more second lets the fade end, after which every command's outcome is in Lines.
            play.Run("wait 1");
            Assert.Contains(outcome, play.Lines);
        }

        [Fact]
        public void BetaAsksItsVersionServer()
        {
            // The port comes from the process id, so parallel test processes use different ports
            // from 18000 to 18999; process id 4321 gives 18321.
            int port = 18000 + Environment.ProcessId % 1000;
            // All HttpClient requests go through this proxy address; at first nothing listens
            // there, so the version request fails.
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
            var play = new Play(beta: true);
            play.Run("wait 3");
            // When the version request fails, the beta shows the finished message and hides the
            // PlayGame and Options buttons.
            Assert.Equal("The Beta is finished, tap here for the release version", Label("BetaVersion").text);
            Assert.Null(Find("PlayGame"));
            Assert.Null(Find("Options"));
            Assert.Contains("/storelink.php", play.Run("tap BetaVersion"));

            // The listener stands in the proxy's place and answers a single request with the
            // version string as its body.
            using var server = new HttpListener();
            server.Prefixes.Add("http://*:" + port + "/");
            server.Start();
            server.GetContextAsync().ContinueWith(request =>
            {
                var body = Encoding.UTF8.GetBytes("BETA_V0.0.9");
                request.Result.Response.OutputStream.Write(body, 0, body.Length);
                request.Result.Response.Close();
            });
            // A new Play is needed so that the beta's version request runs again, this time
            // reaching the listener.
            play = new Play(beta: true);
            play.Run("wait 3");
            // The leading space is part of the expected label text.
            Assert.Equal(" Tap Here for the latest beta version (BETA_V0.0.9)", Label("BetaVersion").text);
            Assert.NotNull(Find("PlayGame"));
            Assert.Contains("/index.php", play.Run("tap BetaVersion"));
        }

        [Fact]
        public void OptionsShowAndToggleTheStoredSettings()
        {
            var play = new Play(prefs: new[] { ("Options_TrajectoryIndicatorEnabled", (object)"False"), ("Options_SoundEnabled", "True"), ("Options_TipsEnabled", "True") });
            play.Run("load Options", "wait 2");
            Assert.Equal("Trajectory Path: Disabled", Label("Trajectory").text);
            // Both tap and click toggle; each change is written to the preferences at once.
            play.Run("tap Trajectory", "tap Sound", "click Tips");
            Assert.Equal("Trajectory Path: Enabled", Label("Trajectory").text);
            Assert.Equal("Sound: Off", Label("Sound").text);
            // AudioListener.pause is static, so turning sound off pauses audio globally until the
            // next toggle.
            Assert.True(UnityEngine.AudioListener.pause);
            Assert.Equal("Loading Tips: Disabled", Label("Tips").text);
            Assert.Contains("Options_SoundEnabled = \"False\"\nOptions_TipsEnabled = \"False\"\nOptions_TrajectoryIndicatorEnabled = \"True\"", play.Run("prefs"));
            play.Run("tap Sound");
            Assert.False(UnityEngine.AudioListener.pause);

            // Once the label no longer shows a toggle state, tapping it still plays its sound but
            // changes neither the text nor the stored value.
            Label("Tips").text = "Loading Tips";
            Assert.Contains("sound: Tips (tap)", play.Run("tap Tips"));
            Assert.Equal("Loading Tips", Label("Tips").text);
            Assert.Contains("Options_TipsEnabled = \"False\"", play.Run("prefs"));
        }

        [Fact]
        public void ResetErasesEveryLevelsTimeAndMedalOfTheBuild()
        {
            // Levels 1 and 11 have entries that should be erased; Level_12_Time and the option key
            // should survive the reset.
            var play = new Play(prefs: new[] { ("Level_1_Time", (object)12f), ("Level_1_Medal", "Gold"), ("Level_11_Time", 30f), ("Level_12_Time", 9f), ("Options_TipsEnabled", "False") });
            play.Run("load Options", "wait 2", "tap Reset", "wait 1");
            // After the slide, GUI sits at x -1 and ResetGUI at x 0, bringing the reset panel on
            // screen; the third argument is decimal precision.
            Assert.Equal(-1, Find("GUI").transform.position.x, 3);
            Assert.Equal(0, Find("ResetGUI").transform.position.x, 3);
            string prefs = play.Run("tap Reset_It", "prefs");
            Assert.Equal("Reset Finished", Label("Reset_It").text);
            Assert.DoesNotContain("Level_1_", prefs);
            Assert.DoesNotContain("Level_11_", prefs);
            Assert.Contains("Level_12_Time = 9", prefs);
            Assert.Contains("Options_TipsEnabled = \"False\"", prefs);
            // After 1.5 s the confirm label reads "Do it" again, and Reset_Back slides both panels
            // back.
            play.Run("wait 1.5", "click Reset_Back", "wait 1");
            Assert.Equal("Do it", Label("Reset_It").text);
            Assert.Equal(0, Find("GUI").transform.position.x, 3);
            Assert.Equal(1, Find("ResetGUI").transform.position.x, 3);
            Assert.Contains("loaded: MainMenu", play.Run("tap Back", "wait 1"));
            // Escape on the Options scene also returns to MainMenu.
            Assert.Contains("loaded: MainMenu", play.Run("load Options", "key Escape", "wait 1"));
        }

        [Fact]
        public void FullVersionFadesItsMessageInAndSendsToTheStore()
        {
            var play = new Play();
            play.Run("load FullVersion", "wait 3");
            Assert.Equal(1, Label("Message").color.a);
            Assert.Contains("url: https://play.google.com/store/apps/details?id=YOUR_APP_ID", play.Run("tap BuyInfo"));
            // Escape on FullVersion quits instead of going back.
            Assert.Contains("quit", play.Run("key Escape"));
        }
    }
}
