/*
 * Drives the LevelSelect and FullVersion scenes through Play scripts and checks what they show,
 * which sounds they report and which scene they load. Packs and Levels build the two usual
 * starting points: the pack page once it has settled, and the free pack's level page reached from
 * it. The tests read labels, screen rects and the tile generator's state through the static Find
 * and Label helpers, so they look at whatever scene is current. Regenerate replaces the
 * generator's pack list and rebuilds the tiles mid-test.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class LevelSelectTests
    {
        /// <summary>
        /// Uses the label of that name if there is one and falls back to the object's guiTexture,
        /// so text and textured tiles can be measured alike; the cast to GUIElement gives both
        /// operands of ?? one type.
        /// </summary>
        static Rect RectOf(string name) => ((GUIElement)Label(name) ?? Find(name).guiTexture).GetScreenRect();
        /// <summary>
        /// Edges are inclusive, so a rect ending exactly at Screen.width or Screen.height still
        /// counts as on screen.
        /// </summary>
        static bool OnScreen(Rect r) => r.x >= 0 && r.y >= 0 && r.x + r.width <= Screen.width && r.y + r.height <= Screen.height;
        /// <summary>
        /// Looked up on every access, so it finds the generator in whichever scene was loaded last.
        /// </summary>
        static LevelSelection_TileGen TileGen => Find("LevelScroller").GetComponent<LevelSelection_TileGen>();

        /// <summary>LevelSelect with its pack tiles in place.</summary>
        static Play Packs(params (string, object)[] prefs)
        {
            var play = new Play(prefs: prefs);
            // Two seconds lets the GUI finish sliding in; the first test shows that the whoosh is
            // still pending at half a second.
            play.Run("load LevelSelect", "wait 2");
            return play;
        }

        /// <summary>LevelSelect with the free pack opened.</summary>
        static Play Levels(params (string, object)[] prefs)
        {
            var play = Packs(prefs);
            // Tapping the free pack slides the packs out and builds levels 1 to 10; two more
            // seconds let that finish.
            play.Run("tap Pack_1/WhiteBackground", "wait 2");
            return play;
        }

        [Fact]
        public void PacksShowInTheFreeBuildAndTheGuiSlidesInWithItsSound()
        {
            var play = new Play();
            play.Run("load LevelSelect");
            // Straight after loading, the title sits above the origin and Back and Page sit below
            // it, which places them off screen before they slide in.
            Assert.True(Find("GUI/Title").transform.position.y > 0 && Find("GUI/Back").transform.position.y < 0 && Find("GUI/Page").transform.position.y < 0);
            Assert.DoesNotContain("sound: GUI (whoosh)", play.Run("wait 0.5"));
            string shown = play.Run("wait 1.5", "show");
            // Exactly one whoosh line over the whole run, so the slide-in sound plays once.
            Assert.Single(play.Lines, "sound: GUI (whoosh)");
            Assert.Contains("Title \"select a pack\" font 73 at (400, 480)", shown);
            Assert.Contains("Back \"Back\" font 49 at (400, 0)", shown);
            Assert.Contains("Page \"1 / 1\" font 32 at (400, 45)", shown);
            Assert.Equal("Free\n\n\nlevels", Label("Pack_1/TitleText").text);
            Assert.Equal("1-10", Label("Pack_1/RangeText").text);
            Assert.Equal("Full #1\n\n\nlevels", Label("Pack_2/TitleText").text);
            Assert.Equal("11-30", Label("Pack_2/RangeText").text);
            // The free pack is opaque with no Buy text, while the locked pack is faded to an alpha
            // of 0.1 and shows Buy.
            Assert.Equal(1, Label("Pack_1/TitleText").color.a);
            Assert.False(Label("Pack_1/BuyText").enabled);
            Assert.Equal(0.1f, Label("Pack_2/TitleText").color.a);
            Assert.Equal(0.1f, Label("Pack_2/RangeText").color.a);
            Assert.True(Label("Pack_2/BuyText").enabled);
            Assert.All(new[] { "Pack_1/WhiteBackground", "Pack_2/WhiteBackground", "Pack_2/BuyText" }, n => Assert.True(OnScreen(RectOf(n))));

            // Eleven packs: each keeps its own title and range, and the scroller can be dragged on either page.
            Regenerate(play, 11);
            Assert.Equal("P6\n\n\nlevels", Label("Pack_6/TitleText").text);
            Assert.Equal("11-11", Label("Pack_11/RangeText").text);
            // Eleven packs need a second page, while six fit on one; a 500 px drag to the left
            // turns to page 2.
            play.Run("drag LevelScroller -500 0", "wait 1");
            Assert.Equal("2 / 2", Label("GUI/Page").text);
            // A drag from the screen centre back to the right returns to the first page.
            play.Game.Drag(new Vector2(400, 240), 500, 0, false);
            play.Run("wait 1");
            Assert.Equal("1 / 2", Label("GUI/Page").text);

            // Built again, as Back builds them, six packs keep their two rows on one page.
            Regenerate(play, 6);
            // Rebuilding twice must put Pack_1 in the same place, so each rebuild starts from the
            // same layout and does not add an offset.
            var first = RectOf("Pack_1/WhiteBackground");
            Regenerate(play, 6);
            Assert.Equal(first, RectOf("Pack_1/WhiteBackground"));
            Assert.Equal("1 / 1", Label("GUI/Page").text);
        }

        static void Regenerate(Play play, int packs)
        {
            // LevelPacks is a flat list that alternates title and range: for packs = 2 it is "P1",
            // "1-1", "P2", "2-2", which the tiles show as "P1\n\n\nlevels" and "1-1".
            TileGen.LevelPacks = new UnityScript.Lang.Array(Enumerable.Range(1, packs).SelectMany(i => new object[] { "P" + i, i + "-" + i }).ToArray());
            TileGen.ClearTiles();
            // One frame runs between clearing the tiles and generating them; the wait that follows
            // lets the new tiles settle before they are measured.
            play.Game.Frame();
            TileGen.GeneratePacks();
            play.Run("wait 1");
        }

        [Fact]
        public void ALockedPackFadesToFullVersionAndTheFreePackBuildsItsLevels()
        {
            var play = Packs();
            // A locked pack does not load FullVersion on the tap itself; the load comes within the
            // next second.
            Assert.DoesNotContain("loaded: FullVersion", play.Run("tap Pack_2/WhiteBackground"));
            Assert.Contains("loaded: FullVersion", play.Run("wait 1"));

            play.Run("load LevelSelect", "wait 2", "tap Pack_1/WhiteBackground", "wait 0.3");
            // 0.3 s after the free pack is tapped, the scroller has moved left by more than half a
            // unit, as the packs slide away.
            Assert.True(Find("LevelScroller").transform.position.x < -0.5f);
            play.Run("wait 2");
            Assert.Equal("select a level", Label("GUI/Title").text);
            // The pack tiles are removed, and the free range 1-10 builds exactly ten levels, so
            // there is no Level_11.
            Assert.Null(Find("Pack_1"));
            for (int i = 1; i <= 10; i++)
            {
                Assert.Equal("Level " + i, Label("Level_" + i + "/LevelText").text);
                Assert.True(OnScreen(RectOf("Level_" + i + "/WhiteBackground")), "Level_" + i);
            }
            Assert.Null(Find("Level_11"));
        }

        [Fact]
        public void LevelTilesShowTimesMedalsAndLocks()
        {
            Levels();
            // With no saved times, level 1 is open ("/" in white) and levels 2 to 10 are locked
            // ("X" in red).
            Assert.Equal("/", Label("Level_1/Time").text);
            Assert.Equal(Color.white, Label("Level_1/Time").color);
            for (int i = 2; i <= 10; i++)
            {
                Assert.Equal("X", Label("Level_" + i + "/Time").text);
                Assert.Equal(Color.red, Label("Level_" + i + "/Time").color);
                Assert.Equal(Color.red, Label("Level_" + i + "/LevelText").color);
            }

            // A gold time on level 1 shows with one decimal ("12.0") in the gold colour, and it
            // opens level 2.
            Levels(("Level_1_Time", 12f), ("Level_1_Medal", "Gold"));
            Assert.Equal("12.0", Label("Level_1/Time").text);
            Assert.Equal(TileGen.GoldColor, Label("Level_1/Time").color);
            Assert.Equal(Color.white, Label("Level_1/LevelText").color);
            Assert.Equal("/", Label("Level_2/Time").text);
            Assert.Equal(Color.white, Label("Level_2/Time").color);
            Assert.Equal("X", Label("Level_3/Time").text);
        }

        [Fact]
        public void TheLockRuleAndTheMedalColours()
        {
            // A level is open when it or the one before has a time; the first of a range always is.
            Packs(("Level_4_Time", 30f), ("Level_4_Medal", "Silver"), ("Level_5_Time", 45.5f), ("Level_5_Medal", "Bronze"));
            var tileGen = TileGen;
            tileGen.ClearTiles();
            // Builds levels 3 to 7 inclusive. Level 3 opens as the first of the range, 4 and 5
            // show their times, 6 opens because 5 has a time, and 7 stays locked because 6 has
            // none.
            tileGen.GenerateLevelTiles(3, 7);
            Assert.Equal(new[] { "/", "30.0", "45.5", "/", "X" }, Enumerable.Range(3, 5).Select(i => Label("Level_" + i + "/Time").text));
            Assert.Equal(Color.white, Label("Level_3/Time").color);
            Assert.Equal(tileGen.SilverColor, Label("Level_4/Time").color);
            Assert.Equal(tileGen.BronzeColor, Label("Level_5/Time").color);
            Assert.Equal(Color.red, Label("Level_7/LevelText").color);

            // Gold, silver and bronze: opaque, each its own, none white or red.
            var medals = new[] { tileGen.GoldColor, tileGen.SilverColor, tileGen.BronzeColor };
            Assert.All(medals, c => Assert.True(c.a == 1 && !c.Equals(Color.white) && !c.Equals(Color.red)));
            Assert.Equal(3, medals.Distinct().Count());
            // Gold and bronze have more red than blue, and silver has equal red and blue.
            Assert.True(medals[0].r > medals[0].b && medals[2].r > medals[2].b && medals[1].r == medals[1].b, "gold and bronze warm, silver grey");
        }

        [Fact]
        public void ADragMovesTheScrollerThatSnapsBackIntoItsPage()
        {
            var play = Levels();
            var scroller = Find("LevelScroller").transform;
            var page = Label("GUI/Page");
            // On a single page, a 450 px drag to the right pulls the scroller past 0.5 and sets
            // the static Sliding flag.
            play.Run("drag LevelScroller 450 0");
            Assert.True(scroller.position.x > 0.5f);
            Assert.True(LevelSelection_TileGen.Sliding);
            // Over 40 frames the scroller eases back to exactly 0, and the page label never leaves
            // "1 / 1".
            for (int frame = 0; frame < 40; frame++)
            {
                play.Game.Frame();
                Assert.Equal("1 / 1", page.text);
            }
            Assert.Equal(0, scroller.position.x);
            Assert.False(LevelSelection_TileGen.Sliding);
            Assert.Contains("loaded: Level_1", play.Run("tap Level_1/WhiteBackground", "wait 1"));

            // Twenty levels: a drag past a tenth of the screen turns the page, a shorter one snaps back to it.
            play = Levels();
            TileGen.ClearTiles();
            // Twenty levels make two pages, with the scroller at x 0 and x -1.
            TileGen.GenerateLevelTiles(1, 20);
            // A 200 px drag passes a tenth of the screen and turns the page; the 40 px drag after
            // it falls short and snaps back to x -1.
            play.Run("wait 1", "drag LevelScroller -200 0", "wait 1");
            Assert.Equal(-1, Find("LevelScroller").transform.position.x);
            play.Run("drag LevelScroller 40 0", "wait 1");
            Assert.Equal(-1, Find("LevelScroller").transform.position.x);
            Assert.Equal("2 / 2", Label("GUI/Page").text);
        }

        [Fact]
        public void AnOpenTileLoadsItsLevelAndALockedOneNothing()
        {
            var play = Levels(("Level_1_Time", 12f));
            // A locked tile loads nothing and starts no fade, so the overlay's alpha stays 0.
            Assert.DoesNotContain("loaded", play.Run("tap Level_3/WhiteBackground", "wait 1.5"));
            Assert.Equal(0, Find("Overlay").guiTexture.color.a);
            // An open tile reports its tap sound right away, and the level loads within the
            // following second.
            string reported = play.Run("tap Level_2/WhiteBackground");
            Assert.Contains("sound: WhiteBackground (tap)", reported);
            Assert.DoesNotContain("loaded", reported);
            Assert.Contains("loaded: Level_2", play.Run("wait 1"));
        }

        [Fact]
        public void BackReturnsToThePacksThenToTheMainMenu()
        {
            var play = Packs();
            // Uses click, the mouse path, where the other tests tap.
            play.Run("click Pack_1/WhiteBackground", "wait 2");
            Assert.NotNull(Find("Level_1"));
            play.Run("click Back", "wait 2");
            Assert.Equal("select a pack", Label("GUI/Title").text);
            Assert.Null(Find("Level_1"));
            Assert.True(OnScreen(RectOf("Pack_1/WhiteBackground")) && OnScreen(RectOf("Pack_2/WhiteBackground")));
            // Back on the pack page loads MainMenu only after a delay, not on the tap itself.
            Assert.DoesNotContain("loaded", play.Run("tap Back"));
            Assert.Contains("loaded: MainMenu", play.Run("wait 1"));

            play.Run("load LevelSelect", "wait 2", "tap Pack_1/WhiteBackground", "wait 2");
            // Escape on the level page goes straight to MainMenu and skips the pack page.
            Assert.Contains("loaded: MainMenu", play.Run("key Escape", "wait 1"));
        }

        [Fact]
        public void DraggingTheFullVersionStripShiftsItsTilesAndALongSwipeAddsAStep()
        {
            var play = new Play();
            play.Run("load FullVersion", "wait 1");
            string[] parts = { "WhiteBackground", "BlackBackground", "Time", "LevelText" };
            // Reads the x of four parts of one tile, to check that they all shift together.
            float[] X() => parts.Select(p => RectOf("Level_13/" + p).x).ToArray();
            var start = X();
            play.Run("drag Level_15/WhiteBackground -300 0");
            // The leftward drag moves the tiles right: 300 px gives 300 / 80 = 3.75 px.
            var shortSwipe = X().Zip(start, (a, b) => a - b).ToArray();
            play.Run("drag Level_15/WhiteBackground -450 0");
            // The second swipe's shift, less 1.5 times the first, leaves the extra step. On an 800
            // px screen: 5.625 + 10 = 15.625.
            var longSwipe = X().Zip(start, (a, b) => a - b - shortSwipe[0]).ToArray();
            // Ten pixels for each screen width swiped, however many moves the swipe takes.
            Assert.Equal(300f / 80, shortSwipe[0], 3);
            Assert.All(shortSwipe, d => Assert.Equal(shortSwipe[0], d, 3));
            // The moves scale with the swipe; only the swipe past half the screen adds a step of 10 px.
            Assert.All(longSwipe, d => Assert.Equal(1.5f * shortSwipe[0] + Screen.width / 80f, d, 3));
            // The FullPack label sits at the horizontal centre of the screen, 270 px up.
            Assert.Equal(new Vector2(Screen.width / 2, 270), Label("FullPack/LevelText").pixelOffset);
        }
    }
}
