/*
 * keydown K: presses the key of virtual-key code K.
 */
using System;

namespace StmParser
{
    public class OperKeyDown : OperKey
    {
        public OperKeyDown(StmBlock sb, string[] par) : base(sb, par) { }

        public override Action<ExecutingContext> GetCalc() =>
            KeyCode.GetCalc() + (ec => keybd_event(GetKey(), 0, 0, UIntPtr.Zero));
    }
}
