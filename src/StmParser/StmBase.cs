/*
 * Base for every script statement: it builds the right statement kind from a source line and gives
 * shared helpers for number formatting and number-to-int conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace StmParser
{
    public abstract class StmBase
    {
        /// <summary>
        /// Null gives an empty string and a string passes through unchanged; any other value must
        /// be a boxed double, or the cast throws.
        /// </summary>
        public static string ObjToStr(object o)
        {
            var res = "";
            if (o == null) res = "";
            else if (o is string) res = o as string;
            else res = ((double)o).ToString(NumberFormat);
            return res;
        }

        /// <summary>
        /// Returns the action the block runs for this statement; a null result adds no step when
        /// the block is sealed.
        /// </summary>
        public abstract Action<ExecutingContext> GetCalc();

        public Script ParentScript;

        public StmBlock ParentBlock;
        /// <summary>
        /// A line starting with "!" is a directive, a first token containing "=" is an assignment,
        /// and anything else is an operator looked up by name; par must hold at least one token.
        /// </summary>
        public static StmBase FromString(StmBlock sb, string s, string[] par)
        {
            StmBase res;
            if (s.StartsWith("!"))
                res = DrctStmBase.FromString(sb, s);
            else if (par[0].Contains("="))
                res = new ExprStm(sb, s);
            else
                res = OperStmBase.FromString(sb, par);
            res.ParentBlock = sb;
            res.ParentScript = sb.ParentScript;
            return res;
        }

        public virtual StmBase Optimize(Dictionary<string, double> nvs, Dictionary<string, string> svs, List<string> ovs)
        {
            return this;
        }

        internal static System.Globalization.NumberFormatInfo NumberFormat = new System.Globalization.NumberFormatInfo();

        /// <summary>
        /// NaN and infinity are rejected first, and BigInteger then drops the fraction toward zero,
        /// so 3.7 gives 3 and -2.5 gives -2; 3e10 exceeds int range and throws.
        /// </summary>
        public int NumToInt(double n)
        {
            if (double.IsNaN(n) || double.IsInfinity(n))
                throw new ExprParser.CannotConvertToIntException(ParentScript, n);
            var k = new System.Numerics.BigInteger(n);
            if (k < int.MinValue || k > int.MaxValue)
                throw new ExprParser.CannotConvertToIntException(ParentScript, k);
            return (int)k;
        }
    }

}
