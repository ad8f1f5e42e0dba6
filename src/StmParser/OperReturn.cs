/*
 * return: ends the current call.
 */
using System;

namespace StmParser
{
    public class OperReturn : OperStmBase, IJumpOper
    {
        /// <summary>
        /// Its block ends here with no next block, so the context goes on at the block that the
        /// call pushed: there is nothing to run.
        /// </summary>
        public override Action<ExecutingContext> GetCalc() => null;
    }
}
