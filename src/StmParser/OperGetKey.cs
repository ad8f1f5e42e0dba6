/*
 * getkey K V: the variable named V is 1 while the key K is held, else 0.
 */
using System;

namespace StmParser
{
    public class OperGetKey : OperKey
    {
        public string vname;

        public OperGetKey(StmBlock sb, string[] par) : base(sb, par, 3)
        {
            vname = par[2];
        }

        public override Action<ExecutingContext> GetCalc() => KeyCode.GetCalc() + (ec =>
            ec.SetVar(vname, (ScriptExecutor.ScriptExecutionForm.GetKeyState(GetKey()) & 0x80) != 0 ? 1.0 : 0.0));
    }
}
