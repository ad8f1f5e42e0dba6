/*
 * getkey K V: the variable named V is 1 while the key K is held, else 0.
 */
using System;

namespace StmParser
{
    public class OperGetKey : OperKey
    {
        public string vname;
        /// <summary>
        /// The bit of GetKeyState that gives 1.
        /// </summary>
        protected byte mask = 0x80;

        public OperGetKey(StmBlock sb, string[] par) : base(sb, par, 3)
        {
            vname = par[2];
        }

        public override Action<ExecutingContext> GetCalc() => KeyCode.GetCalc() + (ec =>
            ec.SetVar(vname, (ScriptExecutor.ScriptExecutionForm.GetKeyState(GetKey()) & mask) != 0 ? 1.0 : 0.0));
    }
}
