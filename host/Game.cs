/*
 * Drives the engine from typed commands. The constructor restores the scripts' static fields,
 * routes engine reports to the output action and starts the engine on the scenes from
 * Scenes.Build. Command splits a line into words and dispatches on the first word. Input commands
 * build FrameInput values for taps, clicks, drags and keys, or queue contacts through Engine, then
 * advance one or more frames through Frame. Report commands build text and pass it to Print, which
 * writes it out and returns it. The static snapshot is taken once per process and reused by every
 * later Game.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

namespace Host
{
    /// <summary>The player's side of the engine: starts the build, runs frames of 1/60 s and turns the
    /// typed commands into input, contacts and reports.</summary>
    public sealed class Game
    {
        /// <summary>
        /// Resolved against the working directory when the type is first used, so a later change of
        /// directory doesn't move the file.
        /// </summary>
        public static readonly string PrefsFile = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.prefs");
        /// <summary>
        /// Every writable static field in the scripts' assembly, mapped to its value. The first
        /// FreshStatics call fills it, and it is shared by all Game instances in the process.
        /// </summary>
        static Dictionary<FieldInfo, object> statics;
        readonly Action<string> output;

        public Game(bool beta, string prefsFile, Action<string> output)
        {
            // Statics are restored before Engine.Start so that scripts in the first scene see
            // their starting values. Reported is set first so that anything reported while
            // starting goes to output.
            this.output = output;
            FreshStatics();
            Engine.Reported = output;
            Engine.Start(Scenes.Build(beta), prefsFile);
        }

        public bool Quit => Engine.quit;

        /// <summary>Saves the preferences, as the engine does when the player ends.</summary>
        public void End() => PlayerPrefs.Save();

        /// <summary>The scripts' static fields as a new process has them.</summary>
        static void FreshStatics()
        {
            // DeclaredOnly takes each field from the type that declares it, so none is captured
            // twice. Const and readonly fields are skipped, so only fields that scripts can
            // reassign are kept.
            var fields = typeof(GamePlayManager).Assembly.GetTypes()
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly);
            // Only the first call runs every type's static constructor before reading, so the
            // snapshot holds initialised values. Later calls skip straight to restoring.
            if (statics == null)
            {
                foreach (var type in typeof(GamePlayManager).Assembly.GetTypes()) RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                statics = fields.ToDictionary(f => f, f => f.GetValue(null));
            }
            // Writes each captured value back, undoing what an earlier Game in this process
            // changed. For reference types only the stored reference comes back, so an object
            // altered in place keeps its changes.
            foreach (var pair in statics) pair.Key.SetValue(null, pair.Value);
        }

        /// <summary>Runs one typed command; what it shows is written out and returned.</summary>
        public string Command(string line)
        {
            // Splitting drops empty entries, so runs of spaces between words don't count. rest
            // keeps the inner spacing of everything after the command word. For "tap  Play Game "
            // the words are ["tap","Play","Game"] and rest is "Play Game".
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank or all-space line runs nothing and reports nothing.
            if (words.Length == 0) return "";
            string rest = line.Trim().Substring(words[0].Length).Trim();
            try
            {
                switch (words[0])
                {
                    // One frame runs after the level is requested, before the command returns.
                    case "load": Application.LoadLevel(rest); Frame(); return "";
                    // Reads only words[1]. With no number the array index throws
                    // IndexOutOfRangeException, which the catch below reports.
                    case "wait": Wait(Number(words[1])); return "";
                    case "tap": Tap(Find(rest)); return "";
                    case "click": Click(Find(rest)); return "";
                    case "drag": case "mousedrag":
                        // The last two words are dx and dy, and every word between the command and
                        // them forms the object name. "drag Left Button 10 -5" drags "Left Button"
                        // by (10, -5). Too few words ends in one of the caught exceptions.
                        Drag(Find(string.Join(" ", words.Skip(1).Take(words.Length - 3))), Number(words[^2]), Number(words[^1]), words[0] == "mousedrag");
                        return "";
                    // An unknown key name makes Enum.Parse throw ArgumentException. The key is
                    // part of a single frame's input.
                    case "key": Frame(new FrameInput { keys = { Enum.Parse<KeyCode>(words[1]) } }); return "";
                    // Contact commands take each object name as a single word, so unlike tap,
                    // click and inspect they can't name objects whose names contain spaces.
                    case "collide": return Contact(words, "OnCollisionEnter");
                    case "enter": return Contact(words, "OnTriggerEnter");
                    case "exit": return Contact(words, "OnTriggerExit");
                    case "particle": return Contact(words, "OnParticleCollision");
                    // The optional third word is seconds. Leaving it out passes 0, which Stay
                    // turns into one physics step.
                    case "stay": Stay(Find(words[1]), Find(words[2]), words.Length > 3 ? Number(words[3]) : 0); return "";
                    case "show": return Print(Show());
                    case "inspect": return Print(Inspect(Find(rest)));
                    case "prefs": return Print(Prefs());
                    default: return Print("unknown command: " + words[0]);
                }
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
            {
                // Only these three exception types become a "can't ..." report. Any other
                // exception propagates out of Command.
                return Print("can't " + line + ": " + e.Message);
            }
        }

        string Print(string text)
        {
            // Reports go to output and are also returned, so a caller sees the same text as the
            // console.
            output(text);
            return text;
        }

        /// <summary>
        /// Parses with the invariant culture, so "0.5" reads the same on every machine and "0,5"
        /// throws FormatException.
        /// </summary>
        static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

        /// <summary>
        /// GameObject.Find returns only active objects, so a block switched off with
        /// SetActive(false) can't be targeted by name.
        /// </summary>
        static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

        public void Frame(FrameInput input = null) => Engine.Frame(input);

        public void Wait(float seconds)
        {
            // The frame count is seconds / FrameTime, rounded by Math.Round with halves going to
            // even. At 1/60 s frames, "wait 0.5" runs 30 frames. The loop stops early if the game
            // quits.
            for (int i = 0; i < Math.Round(seconds / Engine.FrameTime) && !Quit; i++) Frame();
        }

        /// <summary>The middle of its GUI rectangle, or the screen point of a world object.</summary>
        public static Vector2 ScreenPoint(GameObject go)
        {
            // A GUIText is tried before a GUITexture. Casting to GUIElement lets ?? join the two
            // types. If neither exists, the world position is projected through Camera.main and
            // its depth is dropped by the Vector2 cast.
            var element = (GUIElement)go.guiText ?? go.guiTexture;
            return element != null ? element.GetScreenRect().center : (Vector2)Camera.main.WorldToScreenPoint(go.transform.position);
        }

        /// <summary>
        /// The mouse position is set to the touch point as well, so scripts that read either one
        /// see the same spot.
        /// </summary>
        static FrameInput Touching(Vector2 at, TouchPhase phase) => new FrameInput { mouse = at, touches = { new Touch { position = at, phase = phase } } };

        public void Tap(GameObject go)
        {
            // Two frames at one point: Began, then Ended, with no Moved between them.
            var at = ScreenPoint(go);
            Frame(Touching(at, TouchPhase.Began));
            Frame(Touching(at, TouchPhase.Ended));
        }

        public void Click(GameObject go)
        {
            // The first frame presses the button and holds it. The second releases it, with held
            // left false.
            var at = ScreenPoint(go);
            Frame(new FrameInput { mouse = at, mouseHeld = true, mouseDown = true });
            Frame(new FrameInput { mouse = at, mouseUp = true });
        }

        /// <summary>Press on the object, move by (dx, dy) pixels over a few frames, release.</summary>
        public void Drag(GameObject go, float dx, float dy, bool mouse) => Drag(ScreenPoint(go), dx, dy, mouse);

        /// <summary>Press at that screen point, move by (dx, dy) pixels over a few frames, release.</summary>
        public void Drag(Vector2 from, float dx, float dy, bool mouse)
        {
            // Six steps make eight frames. At i = 0 the press begins at the start point. i = 1..6
            // move by sixths, and i = 7 releases, with Math.Min capping part at 1. With dx = 60
            // the x offsets are 0, 10, 20, 30, 40, 50, 60, 60.
            const int steps = 6;
            for (int i = 0; i <= steps + 1; i++)
            {
                float part = (float)Math.Min(i, steps) / steps;
                var at = from + new Vector2(dx * part, dy * part);
                var phase = i == 0 ? TouchPhase.Began : i > steps ? TouchPhase.Ended : TouchPhase.Moved;
                // In mouse mode the button is held for frames 0 to 6, pressed down only on frame 0
                // and released only on frame 7.
                Frame(mouse ? new FrameInput { mouse = at, mouseHeld = i <= steps, mouseDown = i == 0, mouseUp = i > steps } : Touching(at, phase));
            }
        }

        string Contact(string[] words, string message)
        {
            // Both names must be active objects. One frame runs after the contact is queued.
            Engine.Contact(Find(words[1]), Find(words[2]), message);
            Frame();
            return "";
        }

        /// <summary>In contact for one physics step, or each step for that many seconds.</summary>
        public void Stay(GameObject a, GameObject b, float seconds)
        {
            // At least one step, so 0 seconds still gives one contact. If FixedStep were 0.02,
            // "stay a b 1" would give 50 steps.
            int steps = Math.Max(1, (int)Math.Round(seconds / Engine.FixedStep));
            Engine.Stay(a, b, steps);
            // Frames run until Engine has no stays pending, the game quits, or 100 frames per
            // requested step have run.
            for (int frames = 0; Engine.PendingStays > 0 && frames < steps * 100 && !Quit; frames++) Frame();
        }

        public static string Show()
        {
            // The first line names the loaded scene. Each enabled GUI element from
            // Engine.Components follows, one per line.
            var text = new StringBuilder("scene " + Application.loadedLevelName);
            foreach (var element in Engine.Components<GUIElement>().Where(e => e.enabled))
            {
                var rect = element.GetScreenRect();
                text.Append('\n').Append(element.name);
                // A text element adds its text, with newlines shown as \n, its font size and its
                // pixel point: normalised position times screen size, plus pixelOffset. x = 0.5 on
                // an 800 px screen with offset 10 gives 410.
                if (element is GUIText label)
                    text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append("\" font ").Append(label.fontSize).AppendFormat(CultureInfo.InvariantCulture, " at ({0:0.##}, {1:0.##})",
                        label.transform.position.x * Screen.width + label.pixelOffset.x, label.transform.position.y * Screen.height + label.pixelOffset.y);
                text.AppendFormat(CultureInfo.InvariantCulture, " rect ({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##}) colour {4}", rect.x, rect.y, rect.width, rect.height, element.color);
            }
            return text.ToString();
        }

        public static string Inspect(GameObject go)
        {
            var t = go.transform;
            // The header marks an inactive object and gives its tag, then a line with the
            // transform's world position, Euler angles and local scale.
            var text = new StringBuilder(go.name + (go.activeSelf ? "" : " (inactive)") + " tag " + go.tag);
            text.Append("\n  position ").Append(t.position).Append(" rotation ").Append(t.eulerAngles).Append(" scale ").Append(t.localScale);
            if (go.rigidbody != null) text.Append("\n  velocity ").Append(go.rigidbody.velocity);
            // Each component except the Transform is listed with its public fields, statics
            // included and marked, then its own public non-indexed properties. DeclaredOnly keeps
            // inherited Component properties out.
            foreach (var component in go.GetComponents<Component>().Where(c => !(c is Transform)))
            {
                text.Append("\n  ").Append(component.GetType().Name).Append(':');
                foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
                    text.Append("\n    ").Append(field.IsStatic ? "static " : "").Append(field.Name).Append(" = ").Append(Value(field.GetValue(field.IsStatic ? null : component)));
                foreach (var property in component.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(p => p.GetIndexParameters().Length == 0))
                    text.Append("\n    ").Append(property.Name).Append(" = ").Append(Value(property.GetValue(component)));
            }
            return text.ToString();
        }

        /// <summary>
        /// Mesh and Material are tested before the general UnityEngine.Object case because both are
        /// Objects too. A Unity object that compares equal to null prints "null". Arrays recurse
        /// element by element.
        /// </summary>
        static string Value(object value) =>
            value is Mesh mesh ? "uv " + Value(mesh.uv) :
            value is Material material ? "texture scale " + material.mainTextureScale :
            value is UnityEngine.Object o ? (o == null ? "null" : o.name) :
            value is Array array ? "[" + string.Join(", ", array.Cast<object>().Select(Value)) + "]" :
            value is string s ? "\"" + s.Replace("\n", "\\n") + "\"" :
            Convert.ToString(value, CultureInfo.InvariantCulture) ?? "null";

        /// <summary>
        /// One "key = value" line for each entry in Engine.Prefs, formatted by Value, so strings
        /// come out quoted. With no prefs the result is an empty string.
        /// </summary>
        public static string Prefs() => string.Join("\n", Engine.Prefs.Select(p => p.Key + " = " + Value(p.Value)));
    }
}
