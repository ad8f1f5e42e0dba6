/*
 * mousepos X Y: moves the mouse pointer to X, Y on the screen.
 */
using System;
using System.Runtime.InteropServices;

namespace StmParser
{
    public class OperMousePos : OperStmBase
    {
        /// <summary>
        /// SetCursorPos takes screen coordinates in pixels, and GetCalc discards its boolean
        /// result.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SetCursorPos", CharSet = CharSet.Ansi)]
        public static extern bool SetCursorPos(int X, int Y);

        public DInputNValue X;
        public DInputNValue Y;

        public OperMousePos(StmBlock sb, string[] par)
        {
            // par[0] is the operator name, so two coordinates need three parts; fewer are refused
            // while the script loads.
            if (par.Length < 3) throw new InsufficientOperParamCount(sb, 3, par);
            X = new DInputNValue(par[1], sb);
            Y = new DInputNValue(par[2], sb);
        }

        /// <summary>
        /// The combined delegate runs X, then Y, then the move, so both res values are filled
        /// before the last step reads them.
        /// </summary>
        public override Action<ExecutingContext> GetCalc() =>
            X.GetCalc() + Y.GetCalc() + (ec => SetCursorPos(NumToInt(X.res), NumToInt(Y.res)));
    }
}
