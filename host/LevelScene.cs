/*
 * Builds the level scenes. Level and Tutorial2 call LevelBase for everything a level shares: the
 * manager with its player prefab, the camera and light, the HUD, the victory screen, fuel jars,
 * the goal, the environment and the hazards. TutorialObjects then adds the tutorial layer, which
 * looks up objects that LevelBase made, so it must run second. Box, Trigger, Jet and Particles
 * build on Obj from Scenes.cs. PlayerPrefab and Particles finish by passing their object to
 * Engine.MakePrefab, and the result is handed to the scripts that use it.
 */
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>Level_1..Level_10: gold and silver goals a second slower each level; Level_1
        /// holds two fuel jars, the others three.</summary>
        static void Level(int number)
        {
            // Goals grow by a second per level: Level_1 gets gold 6 and silver 11, Level_10 gets
            // 15 and 20. Level_1 has two jars, every other level three.
            LevelBase(5 + number, 10 + number, number == 1 ? 2 : 3);
            // Only Level_1 adds the tutorial, with the HUD walkthrough.
            if (number == 1) TutorialObjects(true);
        }

        static void Tutorial2()
        {
            // Same goals and jar count as Level_1, with the tutorial but no walkthrough.
            LevelBase(6, 11, 2);
            TutorialObjects(false);
        }

        /// <summary>The tutorial on a level: its script (after GameManager, so that its Start releases
        /// the player), marks, texts, glass blocks and triggers; the fuel counter and the timer wait for
        /// their steps. Level_1 also walks through the HUD, then loads Tutorial2.</summary>
        static void TutorialObjects(bool walkthrough)
        {
            // Both objects come from LevelBase, which must already have run, or Find returns null.
            // Their scripts stay off until the tutorial's steps turn them on.
            GameObject.Find("GUI_Messages").GetComponent<GUI_Messages>().enabled = false;
            GameObject.Find("GUI_Timer").GetComponent<GUI_Timer>().enabled = false;
            // The shard prefab is built first so it can be handed to the Tutorial script as its
            // GlassExplosion.
            var shards = Particles("GlassExplosion", "Shards");
            Obj("TutorialSteps", null).AddComponent<Tutorial>().GlassExplosion = shards;
            // Half-transparent white touch marks with a zero inset, disabled until a step shows
            // them.
            foreach (var mark in new[] { "TouchA", "TouchB" }) Texture(mark, null, default, new Color(1, 1, 1, 0.5f)).enabled = false;
            Text("TutorialText", null, "", TextAnchor.LowerCenter);
            Text("TutorialLeft", null, "<", TextAnchor.MiddleLeft).enabled = false;
            Text("TutorialRight", null, ">", TextAnchor.MiddleRight).enabled = false;
            // The arrow is a TextMesh in the world at (5, 3), not a GUI element.
            Obj("PointArrow", null, 5, 3).AddComponent<TextMesh>();
            // Four glass panes, each 0.5 wide and 2 tall and centred at y 1, with a glass sound
            // and GlassTap. The camera is turned, so LeftBlock at x = 2 appears left of RightBlock
            // at x = -2.
            foreach (var (name, x) in new[] { ("LeftBlock", 2f), ("FuelBlock2", 4f), ("RightBlock", -2f), ("EndBlock", 8f) })
            {
                var glass = Box(name, null, x, 1, 0.5f, 2);
                Sound(glass, "glass");
                glass.AddComponent<GlassTap>();
            }
            // All tutorial triggers sit under one parent, so their positions are relative to it.
            var triggers = Obj("TutorialTriggers", null);
            // Raycasts hit triggers too: none stands between the camera and the player at Spawn.
            foreach (var (name, x, y) in new[] { ("Trigger1", -3f, 1f), ("TriggerFloor", 0f, -1f), ("Trigger2", 0f, 6f), ("Trigger3", 3f, 3f), ("Trigger4", -5f, 1f), ("ArrowTrigger", 2f, 3f) })
                Trigger(name, triggers.transform, x, y).AddComponent<Tutorial_Triggers>();
            // The fuel, end and Level1 fuel triggers each get their own script, unlike the shared
            // Tutorial_Triggers above.
            Trigger("FuelBlock1Trigger", triggers.transform, 3, 3).AddComponent<Tutorial_FuelBlock1>();
            Trigger("FuelBlock2Trigger", triggers.transform, 4, 3).AddComponent<Tutorial_FuelBlock2>();
            Trigger("EndTrigger", triggers.transform, 8, 3).AddComponent<Tutorial_EndTrigger>();
            Trigger("Level1_FuelTrigger", triggers.transform, 6, 3).AddComponent<Level1_FuelTrigger>();
            // The walkthrough script sits on its own centred text, added after all other tutorial
            // objects.
            if (walkthrough) Text("Tutorial", null, "").gameObject.AddComponent<GUI_Tutorial>();
        }

        static GameObject Trigger(string name, Transform parent, float x, float y)
        {
            // A box 1 wide and 2 tall, with isTrigger set so it reports overlaps instead of
            // blocking movement.
            var trigger = Box(name, parent, x, y, 1, 2);
            trigger.collider.isTrigger = true;
            return trigger;
        }

        /// <summary>The objects of a level (SCENES.md), for Level_N and the tutorial levels to build on.
        /// The camera is turned to face the level: world +x shows on the left.</summary>
        static void LevelBase(float goldGoal, float silverGoal, int jars)
        {
            // The medal colours are reused by the timer, the victory screen and the record texts,
            // so one change updates all three.
            Color gold = new Color(1, 0.84f, 0), silver = new Color(0.75f, 0.75f, 0.75f), bronze = new Color(0.8f, 0.5f, 0.2f);
            // The player prefab is built first and given to GamePlayManager to spawn.
            Obj("GameManager", null).AddComponent<GamePlayManager>().Player = PlayerPrefab();
            Obj("Spawn", null, 0, 1);
            var details = Obj("LevelDetails", null).AddComponent<LevelDetails>();
            details.GoldGoalTime = goldGoal;
            details.SilverGoalTime = silverGoal;
            // At z = 6.5, turned 180° about y, the camera looks toward -z at the level on z = 0.
            // On screen, world +x therefore lands on the left.
            var camera = MainCamera(0, 4, 6.5f, 180).gameObject;
            camera.AddComponent<FollowCamera>();
            camera.AddComponent<LineRenderer>().enabled = false;
            var light = Obj("CameraLight", null);
            light.AddComponent<Light>();
            // The light keeps to the camera's transform through FollowTransform.
            light.AddComponent<FollowTransform>().targetTransform = camera.transform;
            Overlay();

            // ---- HUD ----
            var gui = Obj("GUI", null);
            gui.AddComponent<IngameGUI>();
            gui.AddComponent<Fontfix>();
            gui.AddComponent<TouchController>();
            Text("GUI_Level", gui.transform, "", TextAnchor.UpperLeft).gameObject.AddComponent<GUI_LevelText>();
            // The Menu button sits in the bottom right, with a half-black background as its child.
            var menu = Button<InGameGuiTouchController>("GUI_MainMenu", gui.transform, "Menu");
            menu.anchor = TextAnchor.LowerRight;
            Texture("Background", menu.transform, default, new Color(0, 0, 0, 0.5f)).gameObject.AddComponent<GUI_ButtonBackGround>();
            Text("GUI_Messages", gui.transform, "", TextAnchor.LowerCenter).gameObject.AddComponent<GUI_Messages>();
            var rsg = Text("GUI_RSG", gui.transform, "").gameObject;
            Sound(rsg, "low");
            // The countdown object's AudioSource gets the "low" clip, while the script also holds
            // separate low and high tone clips. Its colours run red, yellow, green.
            var countdown = rsg.AddComponent<GUI_RSG>();
            countdown.ToneLow = new AudioClip { name = "low" };
            countdown.ToneHigh = new AudioClip { name = "high" };
            countdown.ReadyColor = Color.red;
            countdown.SetColor = new Color(1, 1, 0);
            countdown.GoColor = new Color(0, 1, 0);
            rsg.AddComponent<TextBounce>();
            var timer = Button<InGameGuiTouchController>("GUI_Timer", gui.transform, "");
            timer.anchor = TextAnchor.UpperCenter;
            var clock = timer.gameObject.AddComponent<GUI_Timer>();
            (clock.GoldColor, clock.SilverColor, clock.BronzeColor) = (gold, silver, bronze);
            // The GUI_Tips button has zero alpha, so its text draws invisibly.
            Button<InGameGuiTouchController>("GUI_Tips", null, "").color = new Color(1, 1, 1, 0);
            // The level's tip line (GUI_Tips sets it): low in the middle, above the fuel counter.
            var tipLine = Text("TipLine", null, "", TextAnchor.LowerCenter);
            // pixelOffset is in pixels, with integer division. On an 800×600 screen the tip line
            // sits at (400, 75).
            tipLine.pixelOffset = new Vector2(Screen.width / 2, Screen.height / 8);
            tipLine.gameObject.AddComponent<GUI_Tips>();
            Text("GUI_FPS", null, "", TextAnchor.UpperRight).gameObject.AddComponent<GUI_FPS>();
            Text("StatusMessage", null, "ready", TextAnchor.LowerCenter).gameObject.AddComponent<StatusMessage>();

            // ---- victory screen ----
            var victory = Obj("GUI_Victory", null);
            // The victory screen's texts and textures are children of GUI_Victory, grouped under
            // time and record parents.
            var screen = victory.AddComponent<GUI_VictoryScreen>();
            (screen.GoldColor, screen.SilverColor, screen.BronzeColor) = (gold, silver, bronze);
            Text("GUI_V_Title", victory.transform, "", TextAnchor.UpperCenter);
            Texture("GUI_V_Overlay", victory.transform, default, new Color(0, 0, 0, 0.5f));
            Button<InGameGuiTouchController>("GUI_V_Retry", victory.transform, "Retry");
            Button<InGameGuiTouchController>("GUI_V_NextLevel", victory.transform, "Next Level");
            var time = Obj("GUI_V_Time", victory.transform);
            Texture("GUI_V_T_WhiteBG", time.transform, default, Color.white);
            Texture("GUI_V_T_BlackBG", time.transform, default, Color.black);
            Text("GUI_V_T_TimeTitle", time.transform, "time");
            Text("GUI_V_T_Time", time.transform, "");
            Text("GUI_V_T_RTimeTitle", time.transform, "");
            Text("GUI_V_T_RTime", time.transform, "");
            var record = Obj("GUI_V_Record", victory.transform);
            Texture("GUI_V_R_WhiteBG", record.transform, default, Color.white);
            Texture("GUI_V_R_BlackBG", record.transform, default, Color.black);
            Text("GUI_V_R_Title", record.transform, "medals");
            Text("GUI_V_R_Gold", record.transform, "").color = gold;
            Text("GUI_V_R_Silver", record.transform, "").color = silver;
            Text("GUI_V_R_Bronze", record.transform, "").color = bronze;
            Text("GUI_VictoryMSG", victory.transform, "").gameObject.AddComponent<GUI_VictoryMSG>();
            Text("GUI_Victory_MedalDisc", victory.transform, "O").gameObject.AddComponent<GUI_Victory_MedalDisc>();

            // ---- the level ----
            var splash = Particles("WaterSplash", "Drops");
            var explosion = Particles("Explosion", "Fire", "Smoke");
            explosion.AddComponent<FuelExplosionRandomize>();
            // Each particle child of the explosion prefab gets its own ParticlePause.
            foreach (Transform part in explosion.transform) part.gameObject.AddComponent<ParticlePause>();
            var fuel = Obj("Collectibles", null);
            for (int i = 0; i < jars; i++)
            {
                // Jar i stands at x = 3 + 3i and alternates between y 1 and 2. Two jars give (3,
                // 1) and (6, 2), and a third adds (9, 1).
                var jar = Box("Fuel", fuel.transform, 3 + 3 * i, 1 + i % 2, 1, 1);
                jar.AddComponent<Rigidbody>();
                jar.AddComponent<FuelZone>().ExplosionObj = explosion;
            }
            // The goal sits three units past the last jar: x = 9 for two jars, 12 for three.
            var end = Obj("EndGoal", null, 3 + 3 * jars, 1);
            Box("default", end.transform, 0, 0, 1, 2).AddComponent<EndGoal>().collider.isTrigger = true;
            Obj("VictoryAnchor", end.transform, 0, 1);
            var environment = Obj("Environment", null);
            environment.AddComponent<Brightness>();
            Box("Ground", environment.transform, 0, -0.5f, 40, 1).AddComponent<TileTexture>();
            Obj("Clutter", environment.transform, 1, 0).AddComponent<GroundClutter>();
            var glass = Box("Glass", environment.transform, -2, 1, 1, 1);
            Sound(glass, "glass");
            glass.AddComponent<GlassTap>();
            // The aluminium block, 2 by 1, sits under Destructibles inside Environment.
            var alum = Box("AlumBlock", Obj("Destructibles", environment.transform).transform, -4, 0.5f, 2, 1);
            alum.AddComponent<TileTexture>();
            // The trigger must be the block's direct child, because AlumTrigger disables
            // transform.parent. In the block's space, local y 0.6 and scale (1, 0.2) make a strip
            // 2 wide and 0.2 tall, lying 0.6 above the block's centre.
            Box("AlumTrigger", alum.transform, 0, 0.6f, 1, 0.2f).AddComponent<AlumTrigger>().collider.isTrigger = true;

            // ---- hazards ----
            var mover = Obj("WaterMover", null, -8, 0);
            // TweenPath names the path after the object, "WaterMover", and runs it from (-8, 0) up
            // to (-8, 3).
            TweenPath(mover, new Vector3(-8, 0, 0), new Vector3(-8, 3, 0));
            var water = Box("Water", mover.transform, 0, 0, 1, 1);
            water.collider.isTrigger = true;
            var sprayer = water.AddComponent<Obj_Sprayer>();
            (sprayer.Moves, sprayer.MoveSpeed, sprayer.WaterSplash) = (true, 2, splash);
            var pipe = Jet("WaterPipe", null, -12, 2);
            var straight = pipe.AddComponent<Obj_StraightWaterPipe>();
            (straight.Interval, straight.WaterSplash) = (2, splash);
            var pivot = Obj("WaterJetPivot", null, -15, 0);
            // The pivot starts tilted 20°, matching the jet's MinAngle.
            pivot.transform.eulerAngles = new Vector3(0, 0, 20);
            var rotate = Jet("WaterJet", pivot.transform, 0, 0).AddComponent<Obj_WaterRotate>();
            (rotate.Rotates, rotate.MinAngle, rotate.MaxAngle, rotate.RotationRate, rotate.WaterSplash) = (true, 20, 70, 1, splash);
            var spray = Jet("WaterSpray", null, -18, 2).AddComponent<SprayerBehavior>();
            (spray.Timed, spray.Interval, spray.WaterSplash) = (true, 1.5f, splash);
            var windZone = Obj("WindZone", null, -21, 2);
            windZone.transform.eulerAngles = new Vector3(0, 0, 45);
            // The wind box is 2 by 4, tilted 45° by its parent zone.
            Box("Wind", windZone.transform, 0, 0, 2, 4).AddComponent<WindTrigger>().collider.isTrigger = true;
            var platform = Box("Platform", null, -24, 0, 2, 0.5f);
            Sound(platform, "thud");
            var moving = platform.AddComponent<Obj_MovingPlatform>();
            (moving.Loop, moving.MoveSpeed) = (true, 3);
            // The platform's path, named "Platform", runs from x = -24 to x = -30, and Loop is set
            // on its mover.
            TweenPath(platform, new Vector3(-24, 0, 0), new Vector3(-30, 0, 0));
        }

        /// <summary>The Player prefab that GamePlayManager spawns: the flame with its controls and touch zone.</summary>
        static GameObject PlayerPrefab()
        {
            var player = Box("Player", null, 0, 0, 1, 1);
            // The "Player" tag is what AlumTrigger checks for contact.
            player.tag = "Player";
            player.AddComponent<Rigidbody>();
            Sound(player, "launch");
            player.AddComponent<PlayerControls>();
            player.AddComponent<PlayerAtributes>();
            player.AddComponent<PlayerSize>();
            Flame(player.transform);
            var zone = Obj("PlayerTouchZone", player.transform);
            zone.AddComponent<BoxCollider>().isTrigger = true;
            zone.AddComponent<PlayerTouchZoneResize>();
            // MakePrefab is called last, after every component and child is on the object.
            Engine.MakePrefab(player);
            return player;
        }

        /// <summary>The flame on a player: a flickering light stretched by the player's velocity.</summary>
        static void Flame(Transform player)
        {
            var flame = Obj("Flame", player);
            // Light, flicker and size scripts share the one Flame object.
            flame.AddComponent<Light>();
            flame.AddComponent<FlameFlicker>();
            flame.AddComponent<FlameSize>();
        }

        /// <summary>A prefab that removes itself after 3 s, over playing particle systems.</summary>
        static GameObject Particles(string name, params string[] parts)
        {
            var root = Obj(name, null);
            root.AddComponent<ParticleCleanUp>();
            // Each part is a child with a ParticleSystem that starts playing as soon as it is
            // created.
            foreach (var part in parts) Obj(part, root.transform).AddComponent<ParticleSystem>().Play();
            Engine.MakePrefab(root);
            return root;
        }

        /// <summary>A block of that size with a box collider and a cube mesh.</summary>
        static GameObject Box(string name, Transform parent, float x, float y, float width, float height)
        {
            var box = Obj(name, parent, x, y);
            // The scale sets the size, so local positions of children are scaled by it too.
            box.transform.localScale = new Vector3(width, height, 1);
            box.AddComponent<BoxCollider>();
            box.AddComponent<MeshFilter>();
            box.AddComponent<MeshRenderer>();
            return box;
        }

        /// <summary>A water jet: a particle system with its sound.</summary>
        static GameObject Jet(string name, Transform parent, float x, float y)
        {
            var jet = Obj(name, parent, x, y);
            jet.AddComponent<ParticleSystem>();
            // The water sound loops.
            Sound(jet, "water").loop = true;
            return jet;
        }

        /// <summary>The path that the object's script asks iTweenPath for: named after the object.</summary>
        static void TweenPath(GameObject go, params Vector3[] nodes)
        {
            var path = go.AddComponent<iTweenPath>();
            // The pathName must equal the object's name for its script to find the path.
            path.pathName = go.name;
            path.nodes.AddRange(nodes);
        }

        /// <summary>FullVersion's flame spawned at Spawn, and Cube with its debug line.</summary>
        static partial void FullVersionPlayer()
        {
            // The FullVersion flame has a Rigidbody and a flame, but no tag, controls or touch
            // zone.
            var player = Obj("Player", null);
            player.AddComponent<Rigidbody>();
            Flame(player.transform);
            Engine.MakePrefab(player);
            // Spawn sits at (0, -2) and holds the prefab for GUI_PlayerSpawn. Cube sits beside it
            // at (3, -2) with its LineRenderer.
            Obj("Spawn", null, 0, -2).AddComponent<GUI_PlayerSpawn>().Player = player;
            var cube = Obj("Cube", null, 3, -2);
            cube.AddComponent<LineRenderer>();
            cube.AddComponent<Line>();
        }
    }
}
