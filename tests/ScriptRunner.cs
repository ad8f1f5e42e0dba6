/*
 * Runs a script the way the program's window does: main.sac is written to a new folder, loaded
 * with new Script and run from the entry point ScriptFile.Start passes, its output caught.
 */
using System.Collections.Generic;
using System.IO;
using StmParser;

namespace SAC.Tests
{
    static class ScriptRunner
    {
        /// <summary>
        /// Writes the files (name, text) to a new folder and gives the folder.
        /// </summary>
        public static string Write(params string[] files)
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            for (var i = 0; i < files.Length; i += 2)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, files[i])));
                File.WriteAllText(Path.Combine(dir, files[i]), files[i + 1]);
            }
            return dir;
        }

        public static List<string> Run(params string[] files) => RunFrom(Write(files) + @"\main.sac");

        /// <summary>
        /// Loads and runs the script whose main file is entry, and gives its output lines.
        /// </summary>
        public static List<string> RunFrom(string entry)
        {
            var output = new List<string>();
            var script = new Script(entry);
            script.OutputHandler += output.Add;
            script.Execute(entry);
            return output;
        }
    }
}
