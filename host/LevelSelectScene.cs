/*
 * Builds the level selection scene and the FullVersion scene's locked strip. LevelSelect adds the
 * camera, the overlay and a GUI root with its controller and texts, then a scroller whose
 * LevelSelection_TileGen gets the medal colours and two tile prefabs built by TilePrefab.
 * FullVersionStrip is the body of the partial method declared in Scenes.cs and called from
 * FullVersion.
 */
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void LevelSelect()
        {
            MainCamera(0, 0, -10);
            Overlay();
            var gui = Obj("GUI", null);
            gui.AddComponent<GUI_LevelSelection>();
            Sound(gui, "whoosh");
            // Title, Back and Page start a screen away; GUI_LevelSelection slides them in.
            Text("Title", gui.transform, "", TextAnchor.UpperCenter).transform.localPosition = new Vector3(0, 1, 0);
            var back = Button<LevelSelection_TextController>("Back", gui.transform, "Back");
            back.anchor = TextAnchor.LowerCenter;
            back.transform.localPosition = new Vector3(0, -1, 0);
            Text("Page", gui.transform, "", TextAnchor.LowerCenter).transform.localPosition = new Vector3(0, -1, 0);
            Text("LeftArrow", gui.transform, "<", TextAnchor.LowerLeft);
            Text("RightArrow", gui.transform, ">", TextAnchor.LowerRight);
            // The scroller's texture is its drag area: no art, nothing drawn.
            var tileGen = Texture("LevelScroller", null, new Rect(), new Color(1, 1, 1, 0)).gameObject.AddComponent<LevelSelection_TileGen>();
            tileGen.GoldColor = new Color(1, 0.84f, 0);
            tileGen.SilverColor = new Color(0.75f, 0.75f, 0.75f);
            tileGen.BronzeColor = new Color(0.8f, 0.5f, 0.2f);
            tileGen.Pack = TilePrefab<LevelSelect_PackTile>("Pack", "TitleText", "RangeText", "BuyText");
            // BuyText is found by name in the pack prefab. It reads "tap to buy" but starts
            // disabled.
            var buy = tileGen.Pack.transform.Find("BuyText").guiText;
            buy.text = "tap to buy";
            buy.enabled = false;
            tileGen.Tile = TilePrefab<LevelSelection_TextureTouch>("Tile", "Time", "LevelText");
        }

        /// <summary>A tile prefab: a white square (with T and its tap sound), a black one inside it, then
        /// the texts, centred; TileGen places and sizes them.</summary>
        static GameObject TilePrefab<T>(string name, params string[] texts) where T : MonoBehaviour
        {
            var tile = Obj(name, null);
            // T and the tap sound go on WhiteBackground, not on the tile root.
            Sound(Texture("WhiteBackground", tile.transform, new Rect(), Color.white).gameObject, "tap").gameObject.AddComponent<T>();
            Texture("BlackBackground", tile.transform, new Rect(), Color.black);
            foreach (var text in texts) Text(text, tile.transform, "");
            Engine.MakePrefab(tile);
            return tile;
        }

        /// <summary>LevelSelection_Touch's strip: five locked tiles of the full pack above the buy button,
        /// under a parent whose LevelText names them.</summary>
        static partial void FullVersionStrip()
        {
            var pack = Obj("FullPack", null);
            var caption = Text("LevelText", pack.transform, "Full #1: levels 11-30", TextAnchor.LowerCenter);
            // The caption sits at y = 270, the top edge of the strip, which spans y 150 to 270.
            caption.pixelOffset = new Vector2(Screen.width / 2, 270);
            caption.fontSize = 20;
            var strip = Texture("Strip", pack.transform, new Rect(0, 150, Screen.width, 120), new Color(1, 1, 1, 0));
            strip.gameObject.AddComponent<LevelSelection_Touch>();
            for (int i = 0; i < 5; i++)
            {
                var tile = Obj("Level_" + (11 + i), strip.transform);
                // The tiles start at x = 40, 200, 360, 520 and 680. Each white square is 80 px,
                // with a black one inset 5 px, and the texts are centred at x + 40.
                float x = 40 + 160 * i;
                Texture("WhiteBackground", tile.transform, new Rect(x, 170, 80, 80), Color.white);
                Texture("BlackBackground", tile.transform, new Rect(x + 5, 175, 70, 70), Color.black);
                var time = Text("Time", tile.transform, "X");
                time.pixelOffset = new Vector2(x + 40, 220);
                time.fontSize = 30;
                time.color = Color.red;
                var level = Text("LevelText", tile.transform, "Level " + (11 + i));
                level.pixelOffset = new Vector2(x + 40, 185);
                level.fontSize = 14;
                level.color = Color.red;
            }
        }
    }
}
