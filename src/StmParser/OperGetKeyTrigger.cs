/*
 * getkeytrigger K V: the variable named V is 1 while the toggle state of the key K is on, else 0.
 */
using System;

namespace StmParser
{
    public class OperGetKeyTrigger : OperKey
    {
        public string vname;

        public OperGetKeyTrigger(StmBlock sb, string[] par) : base(sb, par, 3)
        {
            vname = par[2];
        }

        public override Action<ExecutingContext> GetCalc() => KeyCode.GetCalc() + (ec =>
            ec.SetVar(vname, (ScriptExecutor.ScriptExecutionForm.GetKeyState(GetKey()) & 1) != 0 ? 1.0 : 0.0));
    }
}
