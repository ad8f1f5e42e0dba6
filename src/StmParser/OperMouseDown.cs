/*
 * mousedown B: presses the mouse button B.
 */
using System;

namespace StmParser
{
    public class OperMouseDown : OperMouse
    {
        public OperMouseDown(StmBlock sb, string[] par) : base(sb, par) { }

        public override Action<ExecutingContext> GetCalc() =>
            Button.GetCalc() + (ec => mouse_event(GetDownFlag(), 0, 0, 0, UIntPtr.Zero));
    }
}
