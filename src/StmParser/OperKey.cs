/*
 * key K: presses and releases the key of virtual-key code K.
 */
using System;
using System.Runtime.InteropServices;

namespace StmParser
{
    public class OperKey : OperStmBase
    {
        [DllImport("User32.dll", EntryPoint = "keybd_event", CharSet = CharSet.Ansi)]
        public static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        public const uint KEYEVENTF_KEYUP = 2;

        public DInputNValue KeyCode;

        public OperKey(StmBlock sb, string[] par) : this(sb, par, 2) { }

        /// <summary>
        /// par[1] is the key code; min is the count of words the operator needs.
        /// </summary>
        protected OperKey(StmBlock sb, string[] par, int min)
        {
            if (par.Length < min) throw new InsufficientOperParamCount(sb, min, par);
            KeyCode = new DInputNValue(par[1], sb);
        }

        /// <summary>
        /// The key code, which must lie in 0..255.
        /// </summary>
        protected byte GetKey()
        {
            var k = NumToInt(KeyCode.res);
            if (k < 0 || k > 255) throw new InvalidKeyCodeException(ParentBlock, k);
            return (byte)k;
        }

        public override Action<ExecutingContext> GetCalc() => KeyCode.GetCalc() + (ec =>
        {
            var k = GetKey();
            keybd_event(k, 0, 0, UIntPtr.Zero);
            keybd_event(k, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
        });
    }
}
