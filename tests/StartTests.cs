/*
 * Starts the built program as a separate process under mono, in a folder of script folders. The
 * test types a script name on its standard input, then keeps sending key code 192 until the
 * process exits. Finally it checks which script folders the printed listing names.
 */
using System;
using System.Diagnostics;
using Xunit;

namespace SAC.Tests
{
    public class StartTests
    {
        /// <summary>
        /// SAC.exe is started in a folder of scripts with the name typed; pressing the pause key
        /// on the display starts the script, whose end closes the program.
        /// </summary>
        [Fact]
        public void ChosenScriptRunsOnThePauseKeyAndClosesTheProgram()
        {
            // hello and lib/tools each hold a main.sac, while empty holds none, so only the first
            // two may be listed.
            var dir = ScriptRunner.Write("hello/main.sac", "output \"hi\"\n", "lib/tools/main.sac", "output \"tools\"\n", "empty/x.txt", "");
            var start = new ProcessStartInfo("mono", $"\"{typeof(Program).Assembly.Location}\"")
            {
                WorkingDirectory = dir, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
            };
            // MONO_IOMAP=all lets Mono match paths without regard to case or slash direction, so
            // "Hello" finds the folder hello.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var sac = Process.Start(start))
            {
                try
                {
                    sac.StandardInput.WriteLine("Hello");
                    // Up to 60 rounds of a press, 100 ms, a release and a wait of up to 400 ms,
                    // which is about 30 seconds in all.
                    for (var i = 0; i < 60 && !sac.HasExited; i++)
                    {
                        StmParser.OperKey.keybd_event(192, 0, 0, UIntPtr.Zero);
                        System.Threading.Thread.Sleep(100);
                        StmParser.OperKey.keybd_event(192, 0, StmParser.OperKey.KEYEVENTF_KEYUP, UIntPtr.Zero);
                        sac.WaitForExit(400);
                    }
                    Assert.True(sac.HasExited);
                    // The output is read only after exit, so ReadToEnd returns at once.
                    var listing = sac.StandardOutput.ReadToEnd();
                    Assert.Contains("hello", listing);
                    Assert.Contains("tools", listing);
                    Assert.DoesNotContain("empty", listing);
                }
                finally
                {
                    // If an assertion fails first, the process is killed rather than left running.
                    if (!sac.HasExited) sac.Kill();
                }
            }
        }
    }
}
