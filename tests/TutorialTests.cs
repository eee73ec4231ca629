/*
 * Drives the first level's tutorial with collide, enter, exit, drag and wait commands, checking
 * its text, the blocks it removes, the HUD parts it enables and its step counter Tutorial.TC. Each
 * test loads Level_1 in a fresh Play through Level1, and Said reads the tutorial label's current
 * text. Steps advance only in order: the last test fires triggers and drags out of turn and shows
 * that only the expected one moves TC.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class TutorialTests
    {
        /// <summary>
        /// The label is read on each access, so the result reflects the latest command.
        /// </summary>
        static string Said => Label("TutorialText").text;

        static Play Level1()
        {
            var play = new Play();
            play.Run("load Level_1", "wait 1");
            return play;
        }

        [Fact]
        public void TheTutorialLeadsThroughItsStepsToVictory()
        {
            var play = Level1();
            Assert.StartsWith("Welcome To ", Said);
            Assert.Contains("sound: RightBlock (glass)", play.Run("collide Player RightBlock"));
            // Six seconds after the glass hit, the tutorial moves to the movement step.
            play.Run("wait 6");
            Assert.StartsWith("Lets get moving!", Said);
            Vector2 a = Find("TouchA").guiTexture.GetScreenRect().center, b = Find("TouchB").guiTexture.GetScreenRect().center;
            // TouchA sits at the player's screen x, and TouchB lies above and to the right of it,
            // marking the drag to make.
            Assert.Equal(Host.Game.ScreenPoint(Find("Player")).x, a.x, 1);
            Assert.True(b.x > a.x && b.y > a.y);

            play.Run("enter Player Trigger1");
            Assert.StartsWith("Try a bigger jump.", Said);
            Assert.False(Find("TouchA").guiTexture.enabled);
            // The touch hints show only while the player is inside TriggerFloor and hide again
            // when it leaves.
            play.Run("enter Player TriggerFloor");
            Assert.True(Find("TouchA").guiTexture.enabled && Find("TouchB").guiTexture.enabled);
            play.Run("exit Player TriggerFloor");
            Assert.False(Find("TouchA").guiTexture.enabled || Find("TouchB").guiTexture.enabled);
            play.Run("enter Player Trigger2");
            Assert.StartsWith("The further away you drag", Said);

            // After 6.5 s, LeftBlock is replaced by a glass explosion and the left hint appears.
            play.Run("wait 6.5");
            Assert.Null(Find("LeftBlock"));
            Assert.NotNull(Find("GlassExplosion"));
            Assert.True(Label("TutorialLeft").enabled);
            // A leftward drag of 150 enables the fuel counter and moves the text to the fuel step.
            play.Run("drag Player -150 0", "wait 0.1");
            Assert.True(Find("GUI_Messages").GetComponent<GUI_Messages>().enabled);
            Assert.StartsWith("This is your Fuel Counter.", Said);
            play.Run("wait 6.5");
            Assert.Null(Find("FuelBlock2"));
            Assert.Equal("<-", Find("PointArrow").GetComponent<TextMesh>().text);

            play.Run("collide Player Fuel", "wait 0.1");
            Assert.StartsWith("Only 1 more fuel left", Said);
            Assert.Null(Find("RightBlock"));
            play.Run("wait 6.5");
            Assert.True(Find("GUI_Timer").GetComponent<GUI_Timer>().enabled);
            Assert.Equal(TextAnchor.UpperCenter, Label("TutorialText").anchor);
            Assert.StartsWith("This is the game timer.", Said);
            play.Run("enter Player Level1_FuelTrigger", "wait 1.2");
            Assert.StartsWith("There's the last fuel.", Said);
            Assert.Null(Find("EndBlock"));

            // Collecting the last fuel gives victory and hides the tutorial text.
            play.Run("collide Player Fuel", "wait 2");
            Assert.True(GamePlayManager.Victory);
            Assert.False(Label("TutorialText").enabled);
            Assert.Contains("loaded: Level_1", play.Run("tap GUI_V_Retry", "wait 1"));
        }

        [Fact]
        public void TheHudWalkthroughBlinksEachElementThenLoadsTutorial2()
        {
            var play = Level1();
            // Each HUD element is paired with words the Tutorial label must contain while that
            // element is explained, in this order.
            foreach (var (element, step) in new[] { ("GUI_Level", "current level"), ("GUI_Timer", "game timer"), ("GUI_Messages", "jar counter"), ("GUI_MainMenu", "main menu button") })
            {
                // A click is used for one step to show that click advances the walkthrough just as
                // tap does.
                play.Run(element == "GUI_Timer" ? "click Tutorial" : "tap Tutorial");
                // Right after the tap, every child of GUI is visible, before blinking resumes.
                Assert.All(Find("GUI").transform.Cast<Transform>(), t => Assert.True(t.guiText.enabled));
                play.Run("wait 0.1");
                Assert.Contains(step, Label("Tutorial").text);
                // Visibility is sampled five times, 0.6 s apart; seeing both values shows that the
                // element blinks.
                var seen = Enumerable.Range(0, 5).Select(_ => { play.Run("wait 0.6"); return Label(element).enabled; }).ToList();
                Assert.Contains(true, seen);
                Assert.Contains(false, seen);
            }
            // The fifth tap loads Tutorial2, which has no Tutorial object but opens with its own
            // welcome text.
            Assert.Contains("loaded: Tutorial2", play.Run("tap Tutorial", "wait 0.5"));
            Assert.Null(Find("Tutorial"));
            Assert.StartsWith("Welcome To ", Said);
        }

        [Fact]
        public void TriggersAndTimersActOnlyAtTheirSteps()
        {
            var play = Level1();
            // Trigger2, TriggerFloor and Level1_FuelTrigger are fired out of turn, and TC still
            // reads only 1.5.
            play.Run("enter Player Trigger2", "enter Player TriggerFloor", "enter Player Level1_FuelTrigger", "wait 1.5");
            Assert.Equal(1.5f, Tutorial.TC);
            // After 3.9 s in total TC is still 1.5; after 5.9 s it reaches 2, its timed step.
            play.Run("wait 2.4");
            Assert.Equal(1.5f, Tutorial.TC);
            play.Run("wait 2");
            Assert.Equal(2, Tutorial.TC);
            play.Run("enter Player Trigger2");
            Assert.Equal(2, Tutorial.TC);

            // TC is static, so setting it between commands puts the tutorial straight at the drag
            // step.
            Tutorial.TC = 5.5f;
            play.Run("drag Player 150 0", "wait 0.1");
            Assert.Equal(5.5f, Tutorial.TC);
            // Only the leftward drag advances TC, from 5.5 to 6.5.
            play.Run("drag Player -150 0", "wait 0.1");
            Assert.Equal(6.5f, Tutorial.TC);
        }
    }
}
