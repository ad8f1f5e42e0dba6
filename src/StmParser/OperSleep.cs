/*
 * sleep MS: waits MS milliseconds.
 */
using System;

namespace StmParser
{
    public class OperSleep : OperStmBase
    {
        public DInputNValue Length;

        public OperSleep(StmBlock sb, string[] par)
        {
            // par[0] is the operator name; the length is par[1].
            if (par.Length < 2) throw new InsufficientOperParamCount(sb, 2, par);
            Length = new DInputNValue(par[1], sb);
        }

        /// <summary>
        /// Length is computed first so that Length.res holds this run's value.
        /// </summary>
        public override Action<ExecutingContext> GetCalc() => Length.GetCalc() + (ec =>
        {
            var ms = NumToInt(Length.res);
            // A negative length such as "sleep 0-1" is refused here, so Thread.Sleep(-1) never
            // waits forever.
            if (ms < 0) throw new InvalidSleepLengthException(ParentBlock, ms);
            System.Threading.Thread.Sleep(ms);
        });
    }
}
