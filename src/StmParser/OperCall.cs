/*
 * call L: runs the label L, then goes on after the call.
 */
using System;

namespace StmParser
{
    public class OperCall : OperStmBase, ICallOper
    {
        public string Label;
        public StmBlock JumpBl { get; set; }

        public OperCall(StmBlock sb, string[] par)
        {
            if (par.Length < 2) throw new InsufficientOperParamCount(sb, 2, par);
            Label = par[1];
        }

        /// <summary>
        /// The block after the call is pushed first, so it is popped once the label's run ends.
        /// </summary>
        public override Action<ExecutingContext> GetCalc() => ec =>
        {
            var bl = FindBlock(Label);
            ec.Push(JumpBl);
            ec.Push(bl);
        };
    }
}
