/*
 * mouse B: clicks the mouse button B, named by its virtual-key code: 1 left, 2 right, 4 middle.
 */
using System;
using System.Runtime.InteropServices;

namespace StmParser
{
    public class OperMouse : OperStmBase
    {
        [DllImport("User32.dll", EntryPoint = "mouse_event", CharSet = CharSet.Ansi)]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint dwData, UIntPtr dwExtraInfo);

        public DInputNValue Button;

        public OperMouse(StmBlock sb, string[] par)
        {
            if (par.Length < 2) throw new InsufficientOperParamCount(sb, 2, par);
            Button = new DInputNValue(par[1], sb);
        }

        /// <summary>
        /// The mouse_event flag that presses the button; the flag that releases it is twice that.
        /// </summary>
        protected uint GetDownFlag()
        {
            var b = NumToInt(Button.res);
            if (b == 1) return 0x2;
            if (b == 2) return 0x8;
            if (b == 4) return 0x20;
            throw new InvalidMouseKeyCodeException(ParentBlock, b);
        }

        public override Action<ExecutingContext> GetCalc() => Button.GetCalc() + (ec =>
        {
            var flag = GetDownFlag();
            mouse_event(flag, 0, 0, 0, UIntPtr.Zero);
            mouse_event(flag * 2, 0, 0, 0, UIntPtr.Zero);
        });
    }
}
