using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;

namespace Tests
{
    /// <summary>A fresh start of the game, as the host starts it, with its own preferences file.</summary>
    public sealed class Play
    {
        public readonly List<string> Lines = new List<string>();
        public readonly Game Game;
        public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".prefs");

        /// <param name="prefs">Stored before the start: a float, int or string value per key.</param>
        public Play(bool beta = false, params (string key, object value)[] prefs)
        {
            File.WriteAllLines(PrefsFile, prefs.Select(p => (p.value is float ? "float" : p.value is int ? "int" : "string") + "\t" + p.key + "\t"
                + Convert.ToString(p.value, System.Globalization.CultureInfo.InvariantCulture)));
            Engine.Log = null;
            Game = new Game(beta, PrefsFile, Lines.Add);
        }

        /// <summary>Runs the commands; returns what they showed and reported.</summary>
        public string Run(params string[] commands)
        {
            int from = Lines.Count;
            foreach (var command in commands) Game.Command(command);
            return string.Join("\n", Lines.Skip(from));
        }

        public static GameObject Find(string name) => GameObject.Find(name);
        public static GUIText Label(string name) => GameObject.Find(name).guiText;
    }
}
