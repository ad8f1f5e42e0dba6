/*
 * Base for directive lines, which start with "!" and act when the script is loaded, not when it
 * runs.
 */
using System;

namespace StmParser
{
    public abstract class DrctStmBase : StmBase
    {
        public static DrctStmBase FromString(StmBlock sb, string text)
        {
            // "!fref=a.txt,b.txt" gives name "!fref" and the references "a.txt" and "b.txt"; any
            // other name throws.
            var res = text.Split(new char[] { '=' }, 2);
            if (res[0] == "!fref")
            {
                return new DrctFRef(res[1].Split(','));
            }
            throw new UndefinedDirectiveNameException(sb, text);
        }

        /// <summary>
        /// A null action means directives add no step to the sealed block.
        /// </summary>
        public override Action<ExecutingContext> GetCalc()
        {
            return null;
        }
    }
}
