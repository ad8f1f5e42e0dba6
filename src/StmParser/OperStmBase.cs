/*
 * Turns an operator line into its statement object by matching the first token to a fixed list of
 * operator names.
 */
using System;

namespace StmParser
{
    public abstract class OperStmBase : StmBase
    {
        public static OperStmBase FromString(StmBlock sb, string[] par)
        {
            // Matching ignores case, so "Jump" and "JUMP" both build OperJump; the whole token
            // array is passed on, and susp, return and halt take no parameters.
            if (par[0].ToLower() == "key") return new OperKey(sb, par);
            else if (par[0].ToLower() == "keydown") return new OperKeyDown(sb, par);
            else if (par[0].ToLower() == "keyup") return new OperKeyUp(sb, par);
            else if (par[0].ToLower() == "mouse") return new OperMouse(sb, par);
            else if (par[0].ToLower() == "mousedown") return new OperMouseDown(sb, par);
            else if (par[0].ToLower() == "mouseup") return new OperMouseUp(sb, par);
            else if (par[0].ToLower() == "mousepos") return new OperMousePos(sb, par);
            else if (par[0].ToLower() == "getkey") return new OperGetKey(sb, par);
            else if (par[0].ToLower() == "getkeytrigger") return new OperGetKeyTrigger(sb, par);
            else if (par[0].ToLower() == "getmousepos") return new OperGetMousePos(sb, par);
            else if (par[0].ToLower() == "call") return new OperCall(sb, par);
            else if (par[0].ToLower() == "callif") return new OperCallIf(sb, par);
            else if (par[0].ToLower() == "jump") return new OperJump(sb, par);
            else if (par[0].ToLower() == "jumpif") return new OperJumpIf(sb, par);
            else if (par[0].ToLower() == "susp") return new OperSusp();
            else if (par[0].ToLower() == "return") return new OperReturn();
            else if (par[0].ToLower() == "halt") return new OperHalt();
            else if (par[0].ToLower() == "sleep") return new OperSleep(sb, par);
            else if (par[0].ToLower() == "random") return new OperRandom(sb, par);
            else if (par[0].ToLower() == "output") return new OperOutput(sb, par);
            // An unknown operator name throws and reports the token as written.
            throw new UndefinedOperNameException(sb, par[0]);
        }

        /// <summary>
        /// The block of a label as operators write it: "#name" in this file, "file#name" or "file",
        /// the file taken relative to this file's folder as !fref takes it.
        /// </summary>
        protected internal StmBlock FindBlock(string label)
        {
            var parts = label.Split(new char[] { '#' }, 2);
            var file = parts[0] == "" ? ParentBlock.fname :
                new System.IO.FileInfo(Script.CombinePaths(System.IO.Path.GetDirectoryName(ParentBlock.fname), parts[0])).FullName;
            if (!ParentScript.Blocks.TryGetValue(parts.Length > 1 ? file + "#" + parts[1] : file, out var res))
                throw new LabelNotFoundException(ParentBlock, label);
            return res;
        }
    }
}
