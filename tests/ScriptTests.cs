/*
 * Runs small scripts through ScriptRunner to check both loading and running. The tests cover files
 * referenced with !fref and their relative paths, and labels called across files. They also cover
 * return and halt, conditional jumps and calls, the exception type for each fault, and key and
 * pointer operators read back from the display.
 */
using System;
using System.Linq;
using StmParser;
using Xunit;

namespace SAC.Tests
{
    public class ScriptTests
    {
        [Fact]
        public void ReferencedFilesLoadAndRunFromTheEntryPoint()
        {
            // main.sac references only lib.sac, and lib.sac references more.sac, yet main calls
            // more.sac#greet directly.
            var output = ScriptRunner.Run(
                "main.sac", "#start\n!fref=lib.sac\nrandom r\noutput r\ncall more.sac#greet\noutput \"back\"\ncall lib.sac\n",
                "lib.sac", "!fref=more.sac\noutput \"lib\"\n",
                "more.sac", "#greet\noutput \"hi\"\n");
            Assert.Equal(new[] { "hi", "back", "lib" }, output.Skip(1));
            var r = double.Parse(output[0], System.Globalization.CultureInfo.InvariantCulture);
            Assert.InRange(r, 0, 1);
        }

        [Fact]
        public void ReferencesClimbFoldersLoadEachFileOnceAndLinesStayWhole()
        {
            // lib.sac in sub names main.sac again as ..\main.sac, which must not load it twice,
            // and "x=1 + 2" must stay one statement, giving 3.
            var dir = ScriptRunner.Write(
                "main.sac", "!fref=sub\\lib.sac\nx=1 + 2\noutput x\ncall sub\\lib.sac\n",
                "sub/lib.sac", "!fref=..\\main.sac,..\\out.sac\ncall ..\\out.sac\n",
                "out.sac", "output \"out\"\n");
            // The main file named by its full path; lib.sac names it again relative to its own folder.
            Assert.Equal(new[] { "3", "out" }, ScriptRunner.RunFrom(System.IO.Path.Combine(dir, "main.sac")));
        }

        [Fact]
        public void CallReturnsAndHaltEndsTheRun()
        {
            // call #sub prints "in" and return comes back, so "dropped" never runs. After "back",
            // call #stop reaches halt, which ends the whole run before "never".
            var output = ScriptRunner.Run("main.sac",
                "call #sub\noutput \"back\"\ncall #stop\noutput \"never\"\n#sub\noutput \"in\"\nreturn\noutput \"dropped\"\n#stop\nhalt\n");
            Assert.Equal(new[] { "in", "back" }, output);
        }

        [Fact]
        public void ConditionsChooseTheirLabels()
        {
            // i is output as 0, 1 and 2; when i becomes 3 the jump is not taken and the script
            // ends.
            Assert.Equal(new[] { "0", "1", "2" }, ScriptRunner.Run("main.sac", "i=0\n#loop\noutput i\ni=i+1\njumpif i < 3 #loop\n"));
            // "b" > "a" calls #yes, and 10 <= 9 calls #no. 1 = 2 has no second label, so nothing
            // runs, and 1 <> 1 is false. "10" >= "9" compares strings, '1' before '9', so it jumps
            // to #end.
            var output = ScriptRunner.Run("main.sac",
                "callif \"b\" > \"a\" #yes #no\ncallif 10 <= 9 #yes #no\ncallif 1 = 2 #yes\njumpif 1 <> 1 #yes\njumpif \"10\" >= \"9\" #yes #end\n" +
                "#yes\noutput \"yes\"\nreturn\n#no\noutput \"no\"\nreturn\n#end\noutput \"end\"\n");
            Assert.Equal(new[] { "yes", "no", "end" }, output);
        }

        /// <summary>
        /// "#a\ncall #a" calls itself without end; "mouse 3" is none of the codes 1, 2 and 4.
        /// </summary>
        [Theory]
        [InlineData("jumpif 1 ! 2 #a\n#a\n", typeof(InvalidCompNameException))]
        [InlineData("sleep\n", typeof(InsufficientOperParamCount))]
        [InlineData("jump #nowhere\n", typeof(LabelNotFoundException))]
        [InlineData("sleep 0-1\n", typeof(InvalidSleepLengthException))]
        [InlineData("key 300\n", typeof(InvalidKeyCodeException))]
        [InlineData("mouse 3\n", typeof(InvalidMouseKeyCodeException))]
        [InlineData("foo 1\n", typeof(UndefinedOperNameException))]
        [InlineData("!fref=missing.sac\n", typeof(RefFileNotFound))]
        [InlineData("#a%\n", typeof(InvalidLabelCharactersException))]
        [InlineData("#a\ncall #a\n", typeof(RecursionTooBig))]
        public void FaultsStopTheLoadOrTheRun(string text, Type exception)
        {
            // Whether it is raised while new Script loads or while Execute runs, the exception
            // must reach the caller.
            Assert.Throws(exception, () => ScriptRunner.Run("main.sac", text));
        }

        [Fact]
        public void KeysAndPointerReachTheDisplay()
        {
            // getkey reads 1 after keydown and 0 after keyup; getmousepos reads back the position
            // just set by mousepos.
            var output = ScriptRunner.Run("main.sac",
                "keydown 65\ngetkey 65 v\nkeyup 65\ngetkey 65 w\nmousepos 10 20\ngetmousepos x y\noutput v\noutput w\noutput x\noutput y\n");
            Assert.Equal(new[] { "1", "0", "10", "20" }, output);
        }
    }
}
