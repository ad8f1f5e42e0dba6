/*
 * keyup K: releases the key of virtual-key code K.
 */
using System;

namespace StmParser
{
    public class OperKeyUp : OperKey
    {
        public OperKeyUp(StmBlock sb, string[] par) : base(sb, par) { }

        public override Action<ExecutingContext> GetCalc() =>
            KeyCode.GetCalc() + (ec => keybd_event(GetKey(), 0, KEYEVENTF_KEYUP, UIntPtr.Zero));
    }
}
