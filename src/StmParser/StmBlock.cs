/*
 * Holds one run of statements in a script file, links it to the next block, and compiles its
 * statements into one delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace StmParser
{
    public class StmBlock
    {
        public Script ParentScript;
        public string fname;
        public Action<ExecutingContext> Execute;

        public List<StmBase> Statements;
        /// <summary>
        /// The block that runs after this one when execution falls through.
        /// </summary>
        public StmBlock next;

        public List<string> NumVarNames;
        public List<string> StrVarNames;

        public StmBlock prev;

        public StmBlock(Script scr)
        {
            Statements = new List<StmBase>();
            NumVarNames = new List<string>();
            StrVarNames = new List<string>();
            // fname is still null at this point, so it always starts as an empty string.
            if (string.IsNullOrEmpty(fname)) fname = "";

            this.ParentScript = scr;

        }

        /// <summary>
        /// Delegate.Combine skips null entries, so directives add nothing; the combined delegate
        /// runs the statements in list order, and Execute is null when no statement has an action.
        /// Statements added after this call are not included in Execute.
        /// </summary>
        public void Seal()
        {
            Execute = Delegate.Combine(Statements.Select(a => a.GetCalc() as Delegate).ToArray()) as Action<ExecutingContext>;
        }

        /// <summary>
        /// Lazily yields the file-reference expressions from assignment expressions and from every
        /// expression of each !fref directive, in statement order.
        /// </summary>
        public IEnumerable<ExprParser.OptExprBase> GetAllFRefs()
        {
            foreach (var stm in Statements)
            {
                if (stm is ExprStm exprStm)
                {
                    foreach (var f in exprStm.Expression.GetFRefOptExprs())
                        yield return f;
                }
                else if (stm is DrctFRef drctFRef)
                {
                    foreach (var f in drctFRef.GetRefs())
                        yield return f;
                }
            }
        }
    }
}
