/*
 * Loads levels and the FullVersion scene through Play scripts and checks gameplay from spawn to
 * victory: tips, countdown, drag launch, fuel, water, wind, platforms, aluminium, camera, medal
 * grading and stored records. Released loads a level with the countdown on and tips off, then
 * waits until the player is free. BurnAll and WinAt bring about a victory at a chosen clock time,
 * and Finger builds one frame of mouse or touch input. The tests read static state on
 * GamePlayManager, FollowCamera, AlumTrigger and GUI_Timer, and they write
 * GamePlayManager.ResetTime directly to set the level clock.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class LevelTests
    {
        /// <summary>
        /// The medal colours that the timer and victory labels are compared against with exact
        /// Color equality.
        /// </summary>
        static readonly Color Gold = new Color(1, 0.84f, 0), Silver = new Color(0.75f, 0.75f, 0.75f), Bronze = new Color(0.8f, 0.5f, 0.2f);

        /// <summary>A level with the main menu's options, tips off: after the wait the player has been released.</summary>
        static Play Released(string level = "Level_2", string trajectory = "True", float wait = 2.5f)
        {
            // Options are stored as the strings "True" and "False". The (object) cast makes the
            // array's element type (string, object), so the later tuples fit it.
            var play = new Play(prefs: new[] { ("Options_CountdownEnabled", (object)"True"), ("Options_TipsEnabled", "False"), ("Options_TrajectoryIndicatorEnabled", trajectory) });
            // The default 2.5 s outlasts the countdown, since the countdown test shows the player
            // locked at 1.5 s and free at 2 s.
            play.Run("load " + level, "wait " + wait);
            return play;
        }

        /// <summary>
        /// Each collision burns the Fuel jar that Find returns, and a burnt jar is deactivated, so
        /// the loop stops once none can be found.
        /// </summary>
        static void BurnAll(Play play)
        {
            while (Find("Fuel") != null) play.Run("collide Player Fuel");
        }

        /// <summary>Burns every jar with the level's clock at about that many seconds, then lets time stop.</summary>
        static void WinAt(Play play, float seconds)
        {
            // The clock reads Time.time - ResetTime - 1. Setting it one frame ahead makes the
            // clock read seconds at the next frame: for seconds = 7 and frame f it is (t + f) - (t
            // + f - 8) - 1 = 7.
            GamePlayManager.ResetTime = Time.time + Engine.FrameTime - 1 - seconds;
            BurnAll(play);
            play.Run("wait 1");
        }

        /// <summary>
        /// Passes when the two vectors are less than 0.01 apart.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);

        /// <summary>
        /// In mouse mode, Began sets down and held, Moved sets held only, and Ended sets up with
        /// held cleared. Otherwise the frame carries a single touch in that phase.
        /// </summary>
        static FrameInput Finger(Vector2 at, TouchPhase phase, bool mouse) => mouse
            ? new FrameInput { mouse = at, mouseHeld = phase != TouchPhase.Ended, mouseDown = phase == TouchPhase.Began, mouseUp = phase == TouchPhase.Ended }
            : new FrameInput { mouse = at, touches = { new Touch { position = at, phase = phase } } };

        [Fact]
        public void LevelStartSpawnsThePlayerStoresTheGoalsAndWaitsForTheTip()
        {
            var play = new Play();
            // The default options leave tips on, so the level waits for the tip to be tapped.
            string prefs = play.Run("wait 3", "load Level_2", "wait 2", "prefs");
            Assert.Equal(Find("Spawn").transform.position, Find("Player").transform.position);
            Assert.Contains("GUI_Level \"Level 2\" font 32 at (7, 475) rect (7, 443, 112, 32)", play.Run("show"));
            // Loading the level stores its gold and silver goal times in prefs.
            Assert.Contains("Level_2_GoldGoalTime = 7\nLevel_2_SilverGoalTime = 12", prefs);
            Assert.Contains("you can tap the game timer at\nany time to restart the level.", Label("GUI_Tips").text);
            Assert.Equal(1, Label("GUI_Tips").color.a);
            Assert.Equal(1, Find("Overlay").guiTexture.color.a);

            float tapped = Time.time;
            // Tapping the tip fades the tip and the overlay together, at the same alpha.
            Assert.Contains("sound: GUI_Tips (tap)", play.Run("tap GUI_Tips", "wait 0.5"));
            Assert.InRange(Find("Overlay").guiTexture.color.a, 0.01f, 0.99f);
            Assert.Equal(Find("Overlay").guiTexture.color.a, Label("GUI_Tips").color.a, 3);
            play.Run("wait 0.5");
            Assert.Equal(0, Find("Overlay").guiTexture.color.a);
            Assert.Equal(0, Label("GUI_Tips").color.a);
            // The clock starts when the fade ends, so ResetTime lies between half a second after
            // the tap and now.
            Assert.InRange(GamePlayManager.ResetTime, tapped + 0.5f, Time.time);
        }

        [Fact]
        public void CountdownTonesReleaseThePlayerAtGoAndTheTimerTakesItsMedalColour()
        {
            var play = new Play(prefs: new[] { ("Options_CountdownEnabled", (object)"True"), ("Options_TipsEnabled", "False") });
            play.Run("load Level_2", "wait 1.5");
            Assert.True(GamePlayManager.PlayerLocked);
            play.Run("wait 0.5");
            Assert.False(GamePlayManager.PlayerLocked);
            // The countdown plays two low tones, then one high tone at Go.
            Assert.Equal(new[] { "sound: GUI_RSG (low)", "sound: GUI_RSG (low)", "sound: GUI_RSG (high)" }, play.Lines.Where(l => l.Contains("GUI_RSG")));

            // Goals are 7 s for gold and 12 s for silver: 6.5 s is gold, 7.5 s silver and 12.5 s
            // bronze.
            foreach (var (seconds, colour) in new[] { (6.5f, Gold), (7.5f, Silver), (12.5f, Bronze) })
            {
                GamePlayManager.ResetTime = Time.time - 1 - seconds;
                play.Run("wait 0.1");
                Assert.Equal(colour, Label("GUI_Timer").color);
                // The timer's text begins with the whole seconds.
                Assert.StartsWith(((int)seconds).ToString(), Label("GUI_Timer").text);
            }
        }

        [Fact]
        public void CountdownStagesFollowTheTimersNegativeTime()
        {
            var play = new Play(prefs: new[] { ("Options_TipsEnabled", (object)"False") });
            play.Run("load Level_2", "wait 0.8");
            var stages = new List<string>();
            for (int frame = 0; frame < 70; frame++)
            {
                play.Game.Frame();
                // The stage follows the time that GUI_RSG read: the timer's text, a tenth at a time.
                float time = Find("GUI_RSG").GetComponent<GUI_RSG>().GameTime;
                // Ready? while the time is at most -0.5, Set. up to 0, Go! in the first tenth of a
                // second; after that no stage is required.
                string expected = time <= -0.5f ? "Ready?" : time < 0 ? "Set." : time < 0.1f ? "Go!" : null;
                if (expected != null) Assert.Equal(expected, Label("GUI_RSG").text);
                if (stages.LastOrDefault() != Label("GUI_RSG").text) stages.Add(Label("GUI_RSG").text);
            }
            Assert.Equal(new[] { "Ready?", "Set.", "Go!" }, stages);
        }

        [Theory]
        [InlineData(false, "True")]
        [InlineData(true, "True")]
        [InlineData(false, "False")]
        [InlineData(true, "False")]
        public void DragFromTheFlameLaunchesOnceReleasedWithTheTrajectoryLine(bool mouse, string trajectory)
        {
            // After only one second the player is still locked, so this drag launches nothing and
            // the body stays at rest.
            var play = Released(trajectory: trajectory, wait: 1);
            var body = Find("Player").rigidbody;
            Assert.DoesNotContain("launch", play.Run((mouse ? "mousedrag" : "drag") + " Player -150 0"));
            Assert.Equal(Vector3.zero, body.velocity);

            play.Run("wait 1.5");
            var line = Find("Main Camera").GetComponent<LineRenderer>();
            var at = Game.ScreenPoint(Find("Player"));
            // The press starts on the player's own screen point; the move goes 75 px to the left.
            play.Game.Frame(Finger(at, TouchPhase.Began, mouse));
            play.Game.Frame(Finger(at + new Vector2(-75, 0), TouchPhase.Moved, mouse));
            Assert.Equal(trajectory == "True", line.enabled);
            if (line.enabled)
            {
                // The trajectory line runs from (0, 1, 0) to the finger's world point at depth
                // 6.5, flattened to z 0.
                Near(new Vector3(0, 1, 0), line.positions[0]);
                var finger = Camera.main.ScreenToWorldPoint(new Vector3(at.x - 75, at.y, 6.5f));
                Near(new Vector3(finger.x, finger.y, 0), line.positions[1]);
            }
            play.Game.Frame(Finger(at + new Vector2(-150, 0), TouchPhase.Ended, mouse));
            // Releasing 150 px left of the start launches at (10, 0, 0), against the drag, and
            // hides the line.
            Near(new Vector3(10, 0, 0), body.velocity);
            Assert.Contains("sound: Player (launch)", play.Lines);
            Assert.False(line.enabled);
        }

        /// <summary>
        /// Each 15 px on an 800 by 480 screen is one unit of speed; x is reversed while y keeps its
        /// sign. On 1600 wide, -300 px scales to -150 and gives 10.
        /// </summary>
        [Theory]
        [InlineData(800, 480, -150, 0, 10, 0)]
        [InlineData(800, 480, 90, -120, -6, -8)]
        [InlineData(1600, 960, -300, 0, 10, 0)]
        [InlineData(1600, 480, 0, 150, 0, 10)]
        public void LaunchVelocityScalesTheDragToAnEightHundredByFourEightyScreen(float width, float height, float dx, float dy, float vx, float vy)
        {
            var play = Released();
            var controls = Find("Player").GetComponent<PlayerControls>();
            (controls.ScreenWidth, controls.ScreenHeight) = (width, height);
            play.Run("drag Player " + dx + " " + dy);
            Near(new Vector3(vx, vy, 0), Find("Player").rigidbody.velocity);
        }

        [Fact]
        public void BurningFuelCountsHidesExplodesAndShakes()
        {
            var play = Released();
            var jar = Find("Collectibles").transform.GetChild(0).gameObject;
            play.Run("collide Player Fuel");
            // The burnt jar is deactivated, the counter shows "1 / 3" in red, the camera shakes,
            // and the explosion appears at the jar.
            Assert.False(jar.activeSelf);
            Assert.Equal("1 / 3", Label("GUI_Messages").text);
            Assert.Equal(Color.red, Label("GUI_Messages").color);
            Assert.True(FollowCamera.ShakeCamera);
            Assert.Equal(jar.transform.position, Find("Explosion").transform.position);
            play.Run("wait 2.8");
            // The shake ends by 2.8 s, and the explosion is removed between 2.8 s and 3.1 s.
            Assert.False(FollowCamera.ShakeCamera);
            Assert.NotNull(Find("Explosion"));
            play.Run("wait 0.3");
            Assert.Null(Find("Explosion"));
            BurnAll(play);
            // Once every jar has burnt, the counter label is hidden.
            Assert.False(Label("GUI_Messages").enabled);
        }

        [Theory]
        [InlineData("enter Player Water")]
        [InlineData("particle WaterPipe Player")]
        [InlineData("particle WaterJet Player")]
        public void WaterKillsWithASplashAndThePlayerRespawnsWithTheFuelBack(string contact)
        {
            var play = Released();
            var player = Find("Player");
            play.Run("collide Player Fuel", contact, "wait 0.1");
            // The old player reference is destroyed, and Unity's == reports a destroyed object as
            // null where Assert.Null would not.
            Assert.True(player == null);
            Assert.Equal(Find("Spawn").transform.position, Find("Player").transform.position);
            Assert.NotNull(Find("WaterSplash"));
            Assert.Equal("Try Again!", Label("GUI_Messages").text);
            Assert.Equal("Ready?", Label("GUI_RSG").text);
            Assert.True(GamePlayManager.PlayerLocked);
            // A death brings back every jar and restarts the countdown from Ready? with the player
            // locked.
            Assert.All(Find("Collectibles").transform.Cast<Transform>(), jar => Assert.True(jar.gameObject.activeSelf));
            play.Run("wait 1.2");
            Assert.False(GamePlayManager.PlayerLocked);
            // About 1.2 s later the player is free and the counter reads "0 / 3" again.
            Assert.Equal("0 / 3", Label("GUI_Messages").text);
        }

        [Fact]
        public void WaterRunsOnceReleasedAndReturnsWhileLocked()
        {
            var play = Released();
            var mover = Find("WaterMover").transform;
            var pivot = Find("WaterJetPivot").transform;
            var pipe = Find("WaterPipe").GetComponent<Obj_StraightWaterPipe>();
            var spray = Find("WaterSpray").GetComponent<ParticleSystem>();
            Assert.True(mover.position.y > 0.5f);
            Assert.True(spray.isPlaying);
            // The pipe starts only after the release, while the spray already plays.
            Assert.False(pipe.PSisPlaying);
            play.Run("wait 1.5");
            Assert.True(pipe.PSisPlaying);
            var angles = new List<float>();
            int sprayOff = 0;
            for (int frame = 0; frame < 120; frame++)
            {
                play.Game.Frame();
                angles.Add(pivot.eulerAngles.z);
                if (!spray.isPlaying) sprayOff++;
            }
            // The timed spray, switched off at its interval, stays off until the next one.
            Assert.True(sprayOff > 30, sprayOff + " frames off");
            // Over 120 frames the jet pivot swings from about 20 to about 70 degrees.
            Assert.InRange(angles.Min(), 19.5f, 21.5f);
            Assert.InRange(angles.Max(), 69.5f, 71.5f);
            Assert.False(pipe.PSisPlaying);

            play.Run("enter Player Water", "wait 0.1");
            // A death returns the mover to (-8, 0, 0) and the pivot to 20 degrees, and it stops
            // all three particle systems.
            Assert.Equal(new Vector3(-8, 0, 0), mover.position);
            Assert.Equal(20, pivot.eulerAngles.z, 3);
            Assert.False(Find("WaterPipe").GetComponent<ParticleSystem>().isPlaying);
            Assert.False(Find("WaterJet").GetComponent<ParticleSystem>().isPlaying);
            Assert.False(spray.isPlaying);
        }

        [Fact]
        public void WindPushesOnEntryAndEachStepInside()
        {
            var play = Released();
            var body = Find("Player").rigidbody;
            // The push is divided by the mass, so the expected speeds are the same for any player
            // mass.
            var push = new Vector3(-0.5f, 1, 0) / body.mass;
            play.Run("enter Player Wind");
            // Entering gives 1.5 pushes; staying 0.1 s brings the total to 4 pushes.
            Near(1.5f * push, body.velocity);
            play.Run("stay Player Wind 0.1");
            Near(4f * push, body.velocity);
        }

        [Theory]
        [InlineData(0, 0, 1)]
        [InlineData(10, -0.1111, 1)]
        [InlineData(45, -0.5, 1)]
        [InlineData(90, -1, 0)]
        [InlineData(135, -0.5, -1)]
        [InlineData(180, 0, -1)]
        [InlineData(190, 0.1111, -1)]
        [InlineData(225, 0.5, -1)]
        [InlineData(270, 1, 0)]
        [InlineData(315, 0.5, 1)]
        public void WindDirectionFollowsTheZonesQuarter(float turn, float x, float y)
        {
            // Reaching the Wind object only needs a short wait; the test rotates its parent and
            // calls Start again to recompute the direction.
            Released(wait: 0.1f);
            var wind = Find("Wind").GetComponent<WindTrigger>();
            wind.transform.parent.eulerAngles = new Vector3(0, 0, turn);
            wind.Start();
            // One component is ±1 and the other grows linearly toward the next axis: 10 degrees
            // gives x -10/90 = -0.1111, and 135 degrees gives x -0.5 with y -1.
            Near(new Vector3(x, y, 0), wind.WindDirection);
        }

        [Fact]
        public void PlatformFollowsItsPathCarriesThePlayerAndReturnsWhileLocked()
        {
            var play = Released();
            var platform = Find("Platform").transform;
            var player = Find("Player").transform;
            // The platform has already left its start at -24 before the player touches it.
            Assert.True(platform.position.x < -24.5f);
            play.Run("collide Player Platform");
            float offset = platform.position.x - player.position.x;
            play.Run("stay Player Platform 1");
            Assert.True(player.position.x < -1);
            // After a second on the platform, the player keeps the offset it had at contact to
            // within 0.1.
            Assert.InRange(platform.position.x - offset - player.position.x, -0.1f, 0.1f);
            play.Run("enter Player Water", "wait 0.1");
            // A death puts the platform back at (-24, 0, 0).
            Assert.Equal(new Vector3(-24, 0, 0), platform.position);
        }

        [Fact]
        public void AluminiumMeltsUnderThePlayerAndIsBackAfterADeath()
        {
            var play = Released();
            var block = Find("AlumBlock");
            // Three seconds on the trigger melt the block; the death that follows restores it.
            play.Run("stay Player AlumTrigger 3");
            Assert.False(block.activeSelf);
            play.Run("enter Player Water", "wait 0.1");
            Assert.True(block.activeSelf);
        }

        [Fact]
        public void AluminiumHeatsByContactTimeAndStaysColdAfterAResetUntilRelease()
        {
            var play = Released();
            var trigger = Find("AlumTrigger").GetComponent<AlumTrigger>();
            play.Run("stay Player AlumTrigger 1");
            // MeltLevel rises by about one per second of contact.
            Assert.Equal(1, trigger.MeltLevel, 2);
            Assert.True(Find("AlumBlock").activeSelf);
            play.Run("enter Player Water", "wait 0.1");
            // A death sets the static Reset flag and clears MeltLevel, and contact does not heat
            // the block while the flag is set.
            Assert.True(AlumTrigger.Reset);
            Assert.Equal(0, trigger.MeltLevel);
            play.Run("stay Player AlumTrigger 0.5");
            Assert.Equal(0, trigger.MeltLevel);
            play.Run("wait 1.2");
            // Once the player is released again, Reset clears and heating resumes at the same
            // rate.
            Assert.False(AlumTrigger.Reset);
            play.Run("stay Player AlumTrigger 0.5");
            Assert.Equal(0.5f, trigger.MeltLevel, 2);
        }

        [Fact]
        public void CameraFollowsThreeAboveThePlayer()
        {
            var play = Released();
            Find("Player").transform.position = new Vector3(5, 2, 0);
            play.Run("wait 1");
            // After a second the camera is 3 units above the player, at z 6.5.
            Near(new Vector3(5, 5, 6.5f), Find("Main Camera").transform.position);
        }

        [Fact]
        public void VictorySlowsToAStopPausesParticlesAndStoresTheNewRecord()
        {
            var play = Released();
            BurnAll(play);
            play.Run("wait 0.1");
            // Victory eases timeScale down rather than stopping at once; it reaches 0 within
            // another 1.5 s.
            Assert.InRange(Time.timeScale, 0.01f, 0.99f);
            play.Run("wait 1.5");
            Assert.Equal(0, Time.timeScale);
            Assert.True(Find("Fire").GetComponent<ParticleSystem>().isPaused);
            Assert.Contains(Label("GUI_V_Title").text, new[] { "Well Done!", "Way to go!", "Good Job!" });
            Assert.True(Label("GUI_V_Title").enabled);
            // stored holds the shown time as parsed and printed back, so "3.0" becomes "3" to
            // match the prefs output and the prefs file.
            string time = GUI_Timer.GameSeconds, stored = float.Parse(time).ToString();
            Assert.Equal(time, Label("GUI_V_T_Time").text);
            Assert.Equal(Gold, Label("GUI_V_T_Time").color);
            Assert.Equal("new\nrecord!", Label("GUI_V_T_RTimeTitle").text);
            // A gold time shows the gold goal as "< 7.0".
            Assert.Equal("< 7.0", Label("GUI_V_R_Gold").text);
            Assert.Contains("Level_2_Medal = \"Gold\"\nLevel_2_SilverGoalTime = 12\nLevel_2_Time = " + stored, play.Run("prefs"));
            // The prefs file holds one tab-separated line per key: its type, its name and its
            // value.
            Assert.Contains("float\tLevel_2_Time\t" + stored, File.ReadAllText(play.PrefsFile));
        }

        [Theory]
        [InlineData(-0.04f, "Gold")]
        [InlineData(0.06f, "Silver")]
        [InlineData(4.96f, "Silver")]
        [InlineData(5.06f, "Bronze")]
        public void MedalIsGradedAtAndJustOverAGoal(float overGold, string medal)
        {
            var play = Released();
            // 6.96 s shows as 7.0 (2.96 shows as 3.0 in the record test) and still earns gold,
            // while 7.06 s earns silver; the silver limit at 12 s works the same way.
            WinAt(play, 7 + overGold);
            Assert.Contains("Level_2_Medal = \"" + medal + "\"", play.Run("prefs"));
            Assert.Equal(medal == "Gold" ? Gold : medal == "Silver" ? Silver : Bronze, Label("GUI_V_T_Time").color);
        }

        [Theory]
        [InlineData(2.96f, "3.0", "new\nrecord!", "", 3, "Gold")]
        [InlineData(10.96f, "11.0", "record", "10.0", 10, "Silver")]
        public void NewRecordOnlyWhenFasterThanTheOldOne(float seconds, string shown, string title, string shownRecord, float stored, string medal)
        {
            // The old record is 10 s with a silver medal.
            var play = new Play(prefs: new[] { ("Options_TipsEnabled", (object)"False"), ("Level_2_Time", 10f), ("Level_2_Medal", "Silver") });
            play.Run("load Level_2", "wait 2.5");
            // 2.96 s beats it: the shown 3.0 is stored as 3, the medal becomes Gold and no old
            // time is shown. 10.96 s does not: 10 and Silver stay, and the old 10.0 is shown under
            // "record".
            WinAt(play, seconds);
            Assert.Equal(shown, Label("GUI_V_T_Time").text);
            Assert.Equal(title, Label("GUI_V_T_RTimeTitle").text);
            Assert.Equal(shownRecord, Label("GUI_V_T_RTime").text);
            Assert.Equal(stored, PlayerPrefs.GetFloat("Level_2_Time"));
            Assert.Equal(medal, PlayerPrefs.GetString("Level_2_Medal"));
        }

        [Theory]
        [InlineData("Level_2", "GUI_V_NextLevel", "Level_3")]
        [InlineData("Level_10", "GUI_V_NextLevel", "FullVersion")]
        [InlineData("Level_1", "GUI_V_Retry", "Level_1")]
        [InlineData("Level_2", "GUI_MainMenu", "MainMenu")]
        public void VictoryButtonsLoadTheirScene(string level, string button, string loaded)
        {
            var play = Released(level);
            BurnAll(play);
            play.Run("wait 1");
            // On Level_10 the next button reads "Continue" and loads FullVersion instead of a next
            // level.
            Assert.Equal(level == "Level_10" ? "Continue" : "Next Level", Label("GUI_V_NextLevel").text);
            // Each button loads its scene only after a delay, not on the tap itself.
            Assert.DoesNotContain("loaded", play.Run("tap " + button));
            Assert.Contains("loaded: " + loaded, play.Run("wait 1"));
        }

        [Fact]
        public void RetryAndTheTimerRestartTheLevelInPlace()
        {
            var play = Released();
            BurnAll(play);
            play.Run("wait 1");
            string heard = play.Run("tap GUI_V_Retry", "wait 3");
            // Retry restarts in place without loading a scene: the countdown plays again,
            // timeScale returns to 1 and the jars come back.
            Assert.DoesNotContain("loaded", heard);
            Assert.Contains("sound: GUI_RSG (low)\nsound: GUI_RSG (low)\nsound: GUI_RSG (high)", heard);
            Assert.Equal(1, Time.timeScale);
            Assert.False(Label("GUI_V_Retry").enabled);
            Assert.NotNull(Find("Fuel"));
            Assert.False(GamePlayManager.PlayerLocked);
            // Tapping the timer resets the level like a death, with "Try Again!" and the player
            // locked at Ready?.
            play.Run("tap GUI_Timer", "wait 0.1");
            Assert.True(GamePlayManager.PlayerLocked);
            Assert.Equal("Try Again!", Label("GUI_Messages").text);
            Assert.Equal("Ready?", Label("GUI_RSG").text);
        }

        [Fact]
        public void FlameFlickersStretchesKeepsItsTouchZoneAndBlocksTileByScale()
        {
            var play = Released();
            var light = Find("Flame").light;
            var seen = new HashSet<float>();
            for (int frame = 0; frame < 30; frame++)
            {
                play.Game.Frame();
                // The flame's light flickers between 3 and 5 and takes more than ten distinct
                // values in 30 frames.
                Assert.InRange(light.intensity, 3, 5);
                seen.Add(light.intensity);
            }
            Assert.True(seen.Count > 10);
            Assert.Equal(Find("Main Camera").transform.position, Find("CameraLight").transform.position);
            Assert.Equal(Vector3.one, Find("Flame").transform.localScale);
            play.Run("drag Player -150 0", "wait 0.1");
            // A 150 px drag stretches the flame to (2, 1, 1).
            Near(new Vector3(2, 1, 1), Find("Flame").transform.localScale);
            string shown = play.Run("inspect PlayerTouchZone", "inspect AlumBlock");
            Assert.Contains("scale (4.0, 4.0, 0.1)", shown);
            // The AlumBlock's mesh UVs and texture scale follow its scale, which tiles its
            // texture.
            Assert.Contains("mesh = uv [(0.0, 0.0), (1.0, 0.0), (0.0, 0.5), (1.0, 0.5),", shown);
            Assert.Contains("material = texture scale (2.0, 2.0)", shown);
        }

        [Fact]
        public void ShowPlacesTheHudTextsAndTheButtonBackground()
        {
            var play = Released();
            string shown = play.Run("show");
            // The FPS label sits at the top right corner, with its 16 px rect inside the screen.
            Assert.Contains("GUI_FPS \"60\" font 0 at (800, 480) rect (784, 464, 16, 16)", shown);
            Assert.Contains("StatusMessage \"ready\" font 0 at (400, 10)", shown);
            Assert.Contains("GUI_MainMenu \"Menu\" font 32 at (795, 5) rect (731, 5, 64, 32)", shown);
            // The Menu button's background shares the button's rect.
            Assert.Contains("Background rect (731, 5, 64, 32)", shown);
            Assert.Equal(new Color(0.5f, 0.5f, 0.5f), RenderSettings.ambientLight);
            BurnAll(play);
            // The medal disc appears only on the victory screen.
            Assert.Contains("GUI_Victory_MedalDisc \"O\" font 0 at (400, 210)", play.Run("wait 1", "show"));
        }

        [Fact]
        public void FullVersionSpawnsAFlameAndDrawsTheLineFromCubeToThePointer()
        {
            var play = new Play();
            play.Run("load FullVersion", "wait 0.5");
            Assert.Equal(Find("Spawn").transform.position, Find("Player").transform.position);
            Assert.NotNull(Find("Player/Flame"));
            var line = Find("Cube").GetComponent<LineRenderer>();
            var pointer = new Vector2(500, 300);
            // A press, then a held frame, at the same pointer; the line runs from Cube to the
            // pointer's world point at depth 6.
            play.Game.Frame(new FrameInput { mouse = pointer, mouseHeld = true, mouseDown = true });
            play.Game.Frame(new FrameInput { mouse = pointer, mouseHeld = true });
            Assert.Equal(Find("Cube").transform.position, line.positions[0]);
            Near(Camera.main.ScreenToWorldPoint(new Vector3(500, 300, 6)), line.positions[1]);
        }

        [Fact]
        public void TipLineShowsTheLevelsTipAndFadesAfterSevenSecondsOrAtVictory()
        {
            var play = new Play();
            play.Run("load Level_5", "wait 1");
            Assert.Equal("TIP: Water + Flame = not good...", Label("TipLine").text);
            Assert.Equal(1, Label("TipLine").color.a);
            // Nine seconds after loading, the tip line has faded out.
            play.Run("wait 8");
            Assert.Equal(0, Label("TipLine").color.a);

            play = Released("Level_6");
            Assert.StartsWith("TIP: You can adjust the 'Countdown Timer'", Label("TipLine").text);
            BurnAll(play);
            play.Run("wait 1");
            // Victory fades the tip line before its timeout.
            Assert.Equal(0, Label("TipLine").color.a);

            play.Run("load Level_7", "wait 1");
            // A level without a tip shows empty text at full alpha.
            Assert.Equal("", Label("TipLine").text);
            Assert.Equal(1, Label("TipLine").color.a);
        }
    }
}
