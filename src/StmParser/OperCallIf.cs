/*
 * callif A C B L1 [L2]: compares A with B by C and calls L1 when that holds, else L2 when given; it
 * goes on after itself either way.
 */
using System;

namespace StmParser
{
    public class OperCallIf : OperJumpIf
    {
        public OperCallIf(StmBlock sb, string[] par) : base(sb, par) { }

        public override Action<ExecutingContext> GetCalc() => ec =>
        {
            var bl = GetTarget(ec);
            ec.Push(JumpBl);
            if (bl != null) ec.Push(bl);
        };
    }
}
