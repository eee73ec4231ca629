using System;

namespace Host
{
    /// <summary>Starts the game (scene 0) and reads the typed commands, one a line, until the input
    /// ends or the game quits. `beta` builds the beta build's main menu.</summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var game = new Game(Array.IndexOf(args, "beta") >= 0, Game.PrefsFile, Console.WriteLine);
            string line;
            while (!game.Quit && (line = Console.ReadLine()) != null)
                game.Command(line);
            game.End();
        }
    }
}
