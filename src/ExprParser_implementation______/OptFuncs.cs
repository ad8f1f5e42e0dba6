/*
 * The built-in script functions, which OptConverter_Funcs.cs registers. Each takes the value of
 * its first argument.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using StmParser;

namespace ExprParser_implementation______
{
    public abstract class OptFuncBase : ExprParser.OptOExprBase, ExprParser.IOptFuncExpr
    {
        public ExprParser.OptExprBase[] par;
        readonly Func<object, object> f;

        protected OptFuncBase(ExprParser.OptExprBase[] par, Func<object, object> f)
        {
            this.par = par;
            this.f = f;
        }

        protected override IEnumerable<ExprParser.OptExprBase> Children => par;
        protected override void MapChildren(Func<ExprParser.OptExprBase, ExprParser.OptExprBase> map) => par = par.Select(map).ToArray();
        protected override void Compute() => res = f(par[0].GetRes());

        /// <summary>
        /// The number a string holds, '.' as the decimal point; FormatException when it holds none.
        /// </summary>
        protected static double Num(object a) => double.Parse(StmBase.ObjToStr(a), NumberStyles.Float, StmBase.NumberFormat);
    }

    public class OptFunc_Length : OptFuncBase
    {
        public OptFunc_Length(ExprParser.OptExprBase[] par) : base(par, a => (double)StmBase.ObjToStr(a).Length) { }
    }

    public class OptFunc_Num : OptFuncBase
    {
        public OptFunc_Num(ExprParser.OptExprBase[] par) : base(par, a => Num(a)) { }
    }

    public class OptFunc_Ord : OptFuncBase
    {
        public OptFunc_Ord(ExprParser.OptExprBase[] par) : base(par, a => (double)StmBase.ObjToStr(a)[0]) { }
    }

    /// <summary>
    /// 1 when the value is a number or a string that num can read, else 0.
    /// </summary>
    public class OptFunc_DeflyNum : OptFuncBase
    {
        public OptFunc_DeflyNum(ExprParser.OptExprBase[] par) :
            base(par, a => a is double || double.TryParse(a as string, NumberStyles.Float, StmBase.NumberFormat, out _) ? 1.0 : 0.0) { }
    }

    public class OptFunc_Str : OptFuncBase
    {
        public OptFunc_Str(ExprParser.OptExprBase[] par) : base(par, StmBase.ObjToStr) { }
    }
}
