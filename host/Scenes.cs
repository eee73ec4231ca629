/*
 * Lists the build's scenes by name, each with the method that fills it, and holds the building
 * blocks every scene method uses. Obj creates and places objects. Text and Texture add GUI
 * components. Button adds a text with a tap sound and a script of type T. Sound attaches a named
 * blank clip. MainCamera makes the tagged camera. Overlay adds the full-screen black fade.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Host
{
    /// <summary>The build's scenes, built in code with just the objects that the scripts look up
    /// (no scene files; missing art is a blank). The free edition: 15 scenes.</summary>
    public static partial class Scenes
    {
        /// <summary>
        /// Five menu scenes come first, then Level_1 to Level_10, 15 in all. Each lambda captures
        /// its own n.
        /// </summary>
        public static List<Scene> Build(bool beta) => new[]
        {
            new Scene("MainMenu", () => MainMenu(beta)),
            new Scene("Options", Options),
            new Scene("LevelSelect", LevelSelect),
            new Scene("FullVersion", FullVersion),
            new Scene("Tutorial2", Tutorial2),
        }.Concat(Enumerable.Range(1, 10).Select(n => new Scene("Level_" + n, () => Level(n)))).ToList();

        /// <summary>
        /// The beta flag is captured by Build's lambda and decides only whether BetaVersion is
        /// added.
        /// </summary>
        static void MainMenu(bool beta)
        {
            MainCamera(0, 0, -10);
            Overlay();
            var gui = Obj("GUI", null, -1, 0);
            gui.AddComponent<GUI_MainMenu>();
            Sound(gui, "whoosh");
            Text("Title", gui.transform, "Title", TextAnchor.UpperCenter);
            Text("Free", gui.transform, "Free Edition");
            Text("ZalleVel", gui.transform, "by the studio", TextAnchor.LowerCenter);
            foreach (var (name, label) in new[] { ("PlayGame", "Play"), ("Options", "Options"), ("Quit", "Quit"), ("BuyInfo", "Get the full version") })
                Button<MainMenu_TouchController>(name, gui.transform, label);
            if (beta)
                Text("BetaVersion", gui.transform, "", TextAnchor.LowerLeft).gameObject.AddComponent<BetaVersion>();
            // An empty object named "Player" sits in the menu at the origin.
            Obj("Player", null, 0, 0);
            Sound(Obj("MenusSound", null, 0, 0), "menu").gameObject.AddComponent<MenusSound>();
        }

        static void Options()
        {
            MainCamera(0, 0, -10);
            Overlay();
            Obj("Player", null, 0, 0);
            var gui = Obj("GUI", null, -1, 0);
            gui.AddComponent<GUI_Options>();
            Sound(gui, "whoosh");
            Text("Title", gui.transform, "Options", TextAnchor.UpperCenter);
            Button<GUI_Options_TouchController>("Trajectory", gui.transform, "Trajectory Path: Enabled");
            Button<GUI_Options_TouchController>("Sound", gui.transform, "Sound: On");
            Button<GUI_Options_TouchController>("Tips", gui.transform, "Loading Tips: Enabled");
            Button<GUI_Options_TouchController>("Reset", gui.transform, "Reset");
            Button<GUI_Options_TouchController>("Back", gui.transform, "Back").anchor = TextAnchor.LowerCenter;
            // A second GUI_Options panel, at x = 1 beside the main one at x = -1, holds the reset
            // screen.
            var reset = Obj("ResetGUI", null, 1, 0);
            reset.AddComponent<GUI_Options>();
            Sound(reset, "whoosh");
            Text("Reset_Title", reset.transform, "Reset", TextAnchor.UpperCenter);
            Text("Reset_Desc", reset.transform, "");
            Button<GUI_Options_TouchController>("Reset_It", reset.transform, "Do it");
            Button<GUI_Options_TouchController>("Reset_Back", reset.transform, "Back").anchor = TextAnchor.LowerCenter;
        }

        static void FullVersion()
        {
            MainCamera(0, 0, -10);
            Overlay();
            var message = Text("Message", null, "Thanks for playing the free edition!\nThe full version holds every pack.");
            // The text starts at zero alpha, and FadeIna is added to it. Sizes scale with screen
            // height: a 600 px screen gives font 37.
            message.pixelOffset = new Vector2(Screen.width / 2, Screen.height * 2 / 3);
            message.fontSize = Screen.height / 16;
            message.color = new Color(1, 1, 1, 0);
            message.gameObject.AddComponent<FadeIna>();
            var buy = Button<MainMenu_TouchController>("BuyInfo", null, "Get the full version");
            buy.pixelOffset = new Vector2(Screen.width / 2, Screen.height / 4);
            buy.fontSize = Screen.height / 12;
            buy.gameObject.AddComponent<TextPulse>();
            // These partial methods are defined in LevelSelectScene.cs and LevelScene.cs.
            FullVersionStrip();
            FullVersionPlayer();
        }

        /// <summary>LevelSelection_Touch's strip (LevelSelectScene.cs).</summary>
        static partial void FullVersionStrip();
        /// <summary>GUI_PlayerSpawn's Spawn and Line's Cube (LevelScene.cs).</summary>
        static partial void FullVersionPlayer();

        // ---- building blocks ----

        internal static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            // The parent is set before localPosition, so x, y and z are relative to the parent, or
            // world coordinates when parent is null.
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        internal static GUIText Text(string name, Transform parent, string text, TextAnchor anchor = TextAnchor.MiddleCenter)
        {
            var label = Obj(name, parent).AddComponent<GUIText>();
            label.text = text;
            label.anchor = anchor;
            return label;
        }

        internal static GUITexture Texture(string name, Transform parent, Rect inset, Color color)
        {
            var texture = Obj(name, parent).AddComponent<GUITexture>();
            texture.pixelInset = inset;
            texture.color = color;
            return texture;
        }

        /// <summary>A GUIText with its script and the AudioSource that every button has.</summary>
        internal static GUIText Button<T>(string name, Transform parent, string text) where T : MonoBehaviour
        {
            var label = Text(name, parent, text);
            Sound(label.gameObject, "tap");
            label.gameObject.AddComponent<T>();
            return label;
        }

        /// <summary>An AudioSource with a blank clip of that name.</summary>
        internal static AudioSource Sound(GameObject go, string clip)
        {
            var source = go.AddComponent<AudioSource>();
            source.clip = new AudioClip { name = clip };
            return source;
        }

        internal static Camera MainCamera(float x, float y, float z, float turnY = 0)
        {
            var go = Obj("Main Camera", null, x, y, z);
            // The tag is what Camera.main finds, which Game.ScreenPoint relies on.
            go.tag = "MainCamera";
            go.transform.eulerAngles = new Vector3(0, turnY, 0);
            return go.AddComponent<Camera>();
        }

        /// <summary>The black overlay that FadeIn fades every scene in from.</summary>
        internal static GUITexture Overlay()
        {
            // Sized from the screen at build time, covering every pixel.
            var overlay = Texture("Overlay", null, new Rect(0, 0, Screen.width, Screen.height), Color.black);
            overlay.gameObject.AddComponent<FadeIn>();
            return overlay;
        }
    }
}
