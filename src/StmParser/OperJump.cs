/*
 * jump L: goes on at the label L.
 */
using System;

namespace StmParser
{
    public class OperJump : OperStmBase, IJumpOper
    {
        public string Label;

        public OperJump(StmBlock sb, string[] par)
        {
            if (par.Length < 2) throw new InsufficientOperParamCount(sb, 2, par);
            Label = par[1];
        }

        /// <summary>
        /// The block ends here, so the context pops the label's block next.
        /// </summary>
        public override Action<ExecutingContext> GetCalc() => ec => ec.Push(FindBlock(Label));
    }
}
