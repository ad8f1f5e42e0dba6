/*
 * getmousepos VX VY: stores the mouse pointer's position in the variables named VX and VY.
 */
using System;
using System.Runtime.InteropServices;

namespace StmParser
{
    public class OperGetMousePos : OperStmBase
    {
        [DllImport("User32.dll", EntryPoint = "GetCursorPos", CharSet = CharSet.Ansi)]
        public static extern bool GetCursorPos(out System.Drawing.Point lpPoint);

        public string x_name;
        public string y_name;

        public OperGetMousePos(StmBlock sb, string[] par)
        {
            if (par.Length < 3) throw new InsufficientOperParamCount(sb, 3, par);
            x_name = par[1];
            y_name = par[2];
        }

        public override Action<ExecutingContext> GetCalc() => ec =>
        {
            GetCursorPos(out var pos);
            ec.SetVar(x_name, (double)pos.X);
            ec.SetVar(y_name, (double)pos.Y);
        };
    }
}
