/*
 * The console start: lists the script folders of the current directory and the library folders
 * under "lib", each holding main.sac, and starts the one whose name is typed.
 */
using System;
using System.IO;
using System.Linq;

using static PABCSystem.PABCSystem;
namespace SAC
{
    public static class Program
    {
        /// <summary>
        /// The console window's width and height.
        /// </summary>
        public static int WW;
        public static int WH;

        static string[] ScriptFolders(string dir) =>
            Directory.Exists(dir) ? Directory.GetDirectories(dir).Where(d => File.Exists(Path.Combine(d, "main.sac"))).OrderBy(d => d).ToArray() : new string[0];

        [STAThread]
        public static void Main()
        {
            WW = Console.WindowWidth;
            WH = Console.WindowHeight;
            var scripts = ScriptFolders(".").Select(d => new ScriptFile(d)).ToArray();
            var libs = ScriptFolders("lib").Select(d => new Lib(d)).ToArray();
            Writeln("Scripts:");
            foreach (var script in scripts) Writeln("  " + script.name);
            Writeln("Libraries:");
            foreach (var lib in libs) Writeln("  " + lib.name);
            var clearer = new ConsoleLineClearer();
            clearer.CursorLine = Console.CursorTop;
            while (true)
            {
                Write("Name: ");
                var filter = new NameFilter();
                filter.ExpectedName = Readln().ToLower();
                var chosen = scripts.FirstOrDefault(filter.MatchesScript) ?? libs.FirstOrDefault(filter.MatchesLib);
                if (chosen != null)
                {
                    chosen.Start();
                    return;
                }
                clearer.ClearLine();
            }
        }
    }
}
