/*
 * Loads a script file into named blocks, resolves the files those blocks reference, merges blocks
 * that fall through, and runs the result. The constructor drives loading through ScriptLoader,
 * which writes into this script. Optimize then joins blocks, and Execute steps an ExecutingContext
 * until its call stack is empty. After that it raises the stop callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace StmParser
{
    public class Script
    {
        /// <summary>
        /// Blocks are registered under their file's full name plus "#label".
        /// </summary>
        public Dictionary<string, StmBlock> Blocks;
        public string main_file_name;
        public StopCallback stoped;
        public OutputCallback OutputHandler;
        public SuspendCallback susp_called;
        public List<string> NumVarNames;
        public List<string> StrVarNames;
        public List<string> ObjVarNames;

        public Script(string fname)
        {
            Blocks = new Dictionary<string, StmBlock>();

            if (string.IsNullOrEmpty(main_file_name)) main_file_name = "";

            NumVarNames = new List<string>();
            StrVarNames = new List<string>();
            ObjVarNames = new List<string>();

            var loader = new StmParser_implementation______.ScriptLoader();
            loader.TargetScript = this;
            var newBlocks = new List<StmBlock>();
            loader.LoadedFiles = new HashSet<string>();
            var loadFile = new StmParser_implementation______.FileLoadAction(loader.LoadFile);
            // The blocks that a load registers join newBlocks, to be scanned in the next pass.
            var knownBlocks = new HashSet<StmBlock>();
            loadFile += (sb, f) => newBlocks.AddRange(Blocks.Values.Where(knownBlocks.Add));
            // The main file is stored as a full path before loading.
            main_file_name = new System.IO.FileInfo(fname).FullName;
            loadFile(null, fname);

            // Each pass takes the blocks collected so far, clears the list and scans their file
            // references; the loop ends after a pass that sets no change.
            var changed = true;
            var allLiteral = true;
            while (changed)
            {
                changed = false;
                var blocks = newBlocks.ToArray();
                newBlocks.Clear();
                foreach (var block in blocks)
                {
                    // Relative references are resolved against the folder of the block's own file.
                    var dir = System.IO.Path.GetDirectoryName(block.fname);
                    foreach (var fref in block.GetAllFRefs())
                    {
                        // Only literal references can be loaded now; any computed reference marks
                        // the load as not fully literal.
                        if (fref is ExprParser.IOptLiteralExpr)
                        {
                            var val = fref.GetRes();
                            // A null value or the text "null" means no file is referenced.
                            if (val == null || val as string == "null")
                                continue;
                            if (val is double d)
                                val = d.ToString(NumberFormat);
                            var path = val as string;
                            // Only the part before the first "#" is the path, so "lib.txt#start"
                            // loads "lib.txt".
                            if (path.Contains("#"))
                                path = path.Split(new char[] { '#' }, 2)[0];
                            loadFile(block, CombinePaths(dir, path));
                            changed = true;
                        }
                        else allLiteral = false;
                    }
                }
            }
            // The flag passed here is true only when every reference scanned was a literal.
            loader.TargetScript.Optimize(allLiteral);
        }

        internal static System.Globalization.NumberFormatInfo NumberFormat = new System.Globalization.NumberFormatInfo();
        /// <summary>
        /// Each leading "..\" moves p1 up one level, so p1 @"C:\a\b" with p2 @"..\c.txt" gives
        /// @"C:\a\c.txt"; no separator is added when p2 already starts with one.
        /// </summary>
        internal static string CombinePaths(string p1, string p2)
        {
            var res = "";
            while (p2.StartsWith(@"..\"))
            {
                p1 = System.IO.Path.GetDirectoryName(p1);
                p2 = p2.Remove(0, 3);
            }
            if (p2.StartsWith(@"\")) res = p1 + p2;
            else res = (p1 + @"\") + p2;
            return res;
        }

        protected internal static string[] SplitTokens;
        protected internal static char[] SplitDelimiters;
        protected internal static string[] ParamTokens;
        protected internal static char[] ParamDelimiters;

        public bool EndsWithoutJump(StmBlock a)
        {
            return !(a.Statements.LastOrDefault() is IJumpCallOper);
        }
        /// <summary>
        /// Repeatedly appends the statements of fall-through target blocks to the blocks that reach
        /// them. The loop continues until the filter reports no further plain blocks.
        /// </summary>
        public void Optimize(bool load_done)
        {
            var filter = new StmParser_implementation______.BlockFilter();
            // The first round starts from every block whose last statement is not a jump or call;
            // an empty block ends in no jump.
            var uncombined_njbs = Blocks.Values.Where(EndsWithoutJump).ToList();
            filter.prev_njbs = new HashSet<StmBlock>();
            while (uncombined_njbs.Count > 0)
            {
                foreach (var njb in uncombined_njbs)
                {
                    foreach (var block in Blocks.Values)
                    {
                        // Only a block that ends without a jump or call and whose next is njb gets
                        // njb's statements appended.
                        if (EndsWithoutJump(block) && block.next == njb)
                            block.Statements.AddRange(njb.Statements);
                    }
                }
                filter.prev_njbs.UnionWith(uncombined_njbs);
                uncombined_njbs = Blocks.Values.Where(filter.IsPlainBlock).ToList();
            }
        }

        /// <summary>
        /// Runs with a call depth limit of 10000 and raises the stop callback once the context has
        /// nothing left to run. The entry point's block is the main file's, at its "#label" part
        /// if it has one.
        /// </summary>
        public void Execute(string entry_point)
        {
            var label = entry_point.Split(new char[] { '#' }, 2);
            var context = new ExecutingContext(this, Blocks[main_file_name + (label.Length > 1 ? "#" + label[1] : "")], 10000);
            while (context.ExecuteNext())
            {
            }
            if (stoped != null)
                stoped();
        }
    }
}
