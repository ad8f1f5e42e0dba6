/*
 * susp: tells the host that the script pauses, then suspends the script's thread until the host
 * resumes it.
 */
using System;

namespace StmParser
{
    public class OperSusp : OperStmBase
    {
        public override Action<ExecutingContext> GetCalc() => ec =>
        {
            ec.ParentScript.susp_called?.Invoke();
            System.Threading.Thread.CurrentThread.Suspend();
        };
    }
}
