/*
 * halt: ends the run.
 */
using System;

namespace StmParser
{
    public class OperHalt : OperStmBase, IJumpOper
    {
        /// <summary>
        /// Its block ends here, and with the call stack emptied nothing is left to run.
        /// </summary>
        public override Action<ExecutingContext> GetCalc() => ec => ec.CallStack.Clear();
    }
}
