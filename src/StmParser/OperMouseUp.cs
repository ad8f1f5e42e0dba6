/*
 * mouseup B: releases the mouse button B.
 */
using System;

namespace StmParser
{
    public class OperMouseUp : OperMouse
    {
        public OperMouseUp(StmBlock sb, string[] par) : base(sb, par) { }

        public override Action<ExecutingContext> GetCalc() =>
            Button.GetCalc() + (ec => mouse_event(GetDownFlag() * 2, 0, 0, 0, UIntPtr.Zero));
    }
}
