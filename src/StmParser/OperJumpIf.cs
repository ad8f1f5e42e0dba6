/*
 * jumpif A C B L1 [L2]: compares A with B by C and goes on at L1 when that holds, else at L2, or
 * after itself when L2 is absent.
 */
using System;
using System.Collections.Generic;

namespace StmParser
{
    public class OperJumpIf : OperStmBase, ICallOper
    {
        /// <summary>
        /// Each comparison's test of the sign of A compared with B.
        /// </summary>
        public static Dictionary<string, Func<int, bool>> Comparisons = new Dictionary<string, Func<int, bool>>
        {
            { "=", c => c == 0 }, { "<>", c => c != 0 }, { "<", c => c < 0 },
            { "<=", c => c <= 0 }, { ">", c => c > 0 }, { ">=", c => c >= 0 },
        };

        public DInputSValue A;
        public DInputSValue B;
        public string CompName;
        public string Label1;
        public string Label2;
        public StmBlock JumpBl { get; set; }

        public OperJumpIf(StmBlock sb, string[] par)
        {
            if (par.Length < 5) throw new InsufficientOperParamCount(sb, 5, par);
            A = new DInputSValue(par[1], sb);
            CompName = par[2];
            if (!Comparisons.ContainsKey(CompName)) throw new InvalidCompNameException(sb, CompName);
            B = new DInputSValue(par[3], sb);
            Label1 = par[4];
            Label2 = par.Length > 5 ? par[5] : null;
        }

        /// <summary>
        /// The block of L1 when the comparison holds, else that of L2, or null without L2. Two
        /// numbers compare as numbers, anything else as text.
        /// </summary>
        protected StmBlock GetTarget(ExecutingContext ec)
        {
            var a = A.Expression.Calc(ec.NumVars, ec.StrVars);
            var b = B.Expression.Calc(ec.NumVars, ec.StrVars);
            var sign = a is double x && b is double y ? x.CompareTo(y) : string.CompareOrdinal(StmBase.ObjToStr(a), StmBase.ObjToStr(b));
            if (Comparisons[CompName](sign)) return FindBlock(Label1);
            return Label2 == null ? null : FindBlock(Label2);
        }

        public override Action<ExecutingContext> GetCalc() => ec => ec.Push(GetTarget(ec) ?? JumpBl);
    }
}
