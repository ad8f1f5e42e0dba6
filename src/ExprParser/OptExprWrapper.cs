/*
 * An optimized expression packed with its own variable slots, ready to be calculated against a
 * run's variables.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExprParser
{
    public delegate void CalcDelegate();

    public interface IExpr
    {
        object Calc(Dictionary<string, double> NumVars, Dictionary<string, string> StrVars);
        IEnumerable<OptExprBase> GetFRefOptExprs();
    }

    public abstract class OptExprWrapper : IExpr
    {
        public string[] n_vars_names;
        public string[] s_vars_names;
        public string[] o_vars_names;
        public double[] n_vars;
        public string[] s_vars;
        public object[] o_vars;
        /// <summary>
        /// Calculates Main; null when its value needs no calculation.
        /// </summary>
        public CalcDelegate MainCalcProc;
        public OptExprBase Main;

        public static OptExprWrapper FromExpr(Expr expr, List<string> numNames, List<string> strNames, Func<OptExprBase, OptExprBase> conv) =>
            ExprParser_implementation______.OptConverter.GetOptExprWrapper(expr, numNames, strNames, conv);

        /// <summary>
        /// Copies the variables' current values into the slots, a name in neither dictionary as
        /// null, and returns the expression's value.
        /// </summary>
        public object Calc(Dictionary<string, double> NumVars, Dictionary<string, string> StrVars)
        {
            for (var i = 0; i < n_vars.Length; i++) NumVars.TryGetValue(n_vars_names[i], out n_vars[i]);
            for (var i = 0; i < s_vars.Length; i++) StrVars.TryGetValue(s_vars_names[i], out s_vars[i]);
            for (var i = 0; i < o_vars.Length; i++)
                o_vars[i] = NumVars.TryGetValue(o_vars_names[i], out var d) ? d : StrVars.TryGetValue(o_vars_names[i], out var s) ? s : (object)null;
            MainCalcProc?.Invoke();
            return Main.GetRes();
        }

        /// <summary>
        /// None of the language's functions takes a file, so an expression names none.
        /// </summary>
        public IEnumerable<OptExprBase> GetFRefOptExprs() => Enumerable.Empty<OptExprBase>();
    }

    public class OptNExprWrapper : OptExprWrapper
    {
        public OptNExprWrapper(OptNExprBase e) { Main = e; }
    }

    public class OptSExprWrapper : OptExprWrapper
    {
        public OptSExprWrapper(OptSExprBase e) { Main = e; }
    }

    public class OptOExprWrapper : OptExprWrapper
    {
        public OptOExprWrapper(OptOExprBase e) { Main = e; }
    }
}
