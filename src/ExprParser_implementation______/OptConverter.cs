/*
 * Converts a parsed expression tree into its optimized form and packages it as a callable wrapper
 * with its own variable slots. GetOptExpr dispatches on the node's runtime type to one converter
 * per node kind, and each converter recurses through GetOptExpr for its children.
 * GetOptExprWrapper then sorts the expression's variable names into numeric, string and other
 * groups and allocates a value array for each group. It binds the variable references to those
 * arrays, runs the optimization passes, and picks a wrapper class by the result type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExprParser_implementation______
{
    public static partial class OptConverter
    {
        /// <summary>
        /// Maps a lower-case function name to a factory that builds the function node from its
        /// converted arguments; it is filled by the static constructor.
        /// </summary>
        internal static Dictionary<string, Func<ExprParser.OptExprBase[], ExprParser.IOptFuncExpr>> FuncTypes;
        internal static ExprParser.OptNLiteralExpr GetOptLiteralExpr(ExprParser.NLiteralExpr e)
        {
            return new ExprParser.OptNLiteralExpr(e.val);
        }

        internal static ExprParser.OptSLiteralExpr GetOptLiteralExpr(ExprParser.SLiteralExpr e)
        {
            return new ExprParser.OptSLiteralExpr(e.val);
        }

        /// <summary>
        /// Converts every term in both the Positive and Negative lists recursively and keeps each
        /// term in the list it came from.
        /// </summary>
        internal static ExprParser.IOptPlusExpr GetOptPlusExpr(ExprParser.PlusExpr e)
        {
            var res = new ExprParser.OptOPlusExpr();
            res.Positive = e.Positive.ConvertAll(a => (GetOptExpr(a)) as ExprParser.OptExprBase);
            res.Negative = e.Negative.ConvertAll(a => (GetOptExpr(a)) as ExprParser.OptExprBase);
            return res;
        }

        internal static ExprParser.IOptMltExpr GetOptMltExpr(ExprParser.MltExpr e)
        {
            var res = new ExprParser.OptOMltExpr();
            res.Positive = e.Positive.ConvertAll(a => (GetOptExpr(a)) as ExprParser.OptExprBase);
            res.Negative = e.Negative.ConvertAll(a => (GetOptExpr(a)) as ExprParser.OptExprBase);
            return res;
        }

        internal static ExprParser.IOptPowExpr GetOptPowExpr(ExprParser.PowExpr e)
        {
            // A power node with any Negative term is rejected before conversion, so only the
            // Positive chain is carried over.
            if (e.Negative.Any()) throw new ExprParser.UnexpectedNegativePow(e);
            var res = new ExprParser.OptOPowExpr();
            res.Positive = e.Positive.ConvertAll(a => (GetOptExpr(a)) as ExprParser.OptExprBase);
            return res;
        }

        internal static ExprParser.IOptFuncExpr GetOptFuncExpr(ExprParser.FuncExpr e)
        {
            // The name is lower-cased only for the lookup, so "LENGTH" and "length" resolve alike,
            // while the error still reports the name as written.
            var fname = e.name.ToLower();
            if (FuncTypes.ContainsKey(fname))
                return FuncTypes[fname](PABCSystem_implementation______.PABCSystem_implementation______.ConvertAll(e.par, a => (GetOptExpr(a)) as ExprParser.OptExprBase));
            else
                throw new ExprParser.UnknownFunctionNameException(e, e.name);
        }

        internal static ExprParser.IOptExpr GetOptVarExpr(ExprParser.VarExpr e)
        {
            // The exact lower-case name "null" becomes a null literal rather than a variable;
            // "NULL" stays an ordinary variable name.
            if (e.name == "null")
                return new ExprParser.OptNullLiteralExpr();
            return new ExprParser.UnOptVarExpr(e.name);
        }

        /// <summary>
        /// Node kinds are tested in a fixed order, and the first match wins; any other type throws,
        /// and a null e also throws with a null type.
        /// </summary>
        internal static ExprParser.IOptExpr GetOptExpr(ExprParser.Expr e) =>
            (e is ExprParser.NLiteralExpr nLit ? GetOptLiteralExpr(nLit) :
            (e is ExprParser.SLiteralExpr sLit ? GetOptLiteralExpr(sLit) :
            (e is ExprParser.PlusExpr plusExpr ? GetOptPlusExpr(plusExpr) :
            (e is ExprParser.MltExpr mltExpr ? GetOptMltExpr(mltExpr) :
            (e is ExprParser.PowExpr powExpr ? GetOptPowExpr(powExpr) :
            (e is ExprParser.FuncExpr funcExpr ? GetOptFuncExpr(funcExpr) :
            ((e is ExprParser.VarExpr varExpr) ? GetOptVarExpr(varExpr) :
            throw new ExprParser.UnexpectedExprTypeException(e, e?.GetType()))))))));

        internal static ExprParser.OptExprWrapper GetOptExprWrapper(
            ExprParser.Expr e, 
            List<string> g_n_vars_names, 
            List<string> g_s_vars_names, 
            Func<ExprParser.OptExprBase, ExprParser.OptExprBase> conv
        )
        {
            ExprParser.OptExprWrapper res;
            var opt_e = GetOptExpr(e);
            var l_n_vars_names = new List<string>();
            var l_s_vars_names = new List<string>();
            var l_o_vars_names = new List<string>();
            // A name found in both global lists is treated as numeric because the numeric list is
            // checked first; a name in neither list goes to the object group.
            foreach (string var_name in opt_e.GetVarNames(null, null, null))
            {
                if (g_n_vars_names.Contains(var_name)) l_n_vars_names.Add(var_name);
                else
                if (g_s_vars_names.Contains(var_name)) l_s_vars_names.Add(var_name);
                else l_o_vars_names.Add(var_name);
            }

            // Each value array has the same length as its name array, so index i in n_vars holds
            // the value of n_vars_names[i]; numbers start at 0.0, strings at "" and objects at
            // null.
            var n_vars = PABCSystem.PABCSystem.ArrFill(l_n_vars_names.Count, 0.0);
            var s_vars = PABCSystem.PABCSystem.ArrFill(l_s_vars_names.Count, "");
            var o_vars = PABCSystem.PABCSystem.ArrFill<object>(l_o_vars_names.Count, null);

            var n_vars_names = l_n_vars_names.ToArray();
            var s_vars_names = l_s_vars_names.ToArray();
            var o_vars_names = l_o_vars_names.ToArray();

            // The optional conv rewrite runs before FixVarExprs, so it still sees unbound variable
            // nodes.
            if (conv != null)
                opt_e = conv(opt_e as ExprParser.OptExprBase);
            opt_e = opt_e.FixVarExprs(n_vars, s_vars, o_vars, n_vars_names, s_vars_names, o_vars_names);

            // The tree is optimized, opened up, then optimized again, so simplifications exposed
            // by Openup are also applied.
            opt_e = (opt_e.Optimize() as ExprParser.OptExprBase).Openup().Optimize() as ExprParser.OptExprBase;

            if (opt_e is ExprParser.OptNExprBase)
                res = new ExprParser.OptNExprWrapper(opt_e as ExprParser.OptNExprBase);
            else if (opt_e is ExprParser.OptSExprBase)
                res = new ExprParser.OptSExprWrapper(opt_e as ExprParser.OptSExprBase);
            else
                res = new ExprParser.OptOExprWrapper(opt_e as ExprParser.OptOExprBase);

            res.n_vars_names = n_vars_names;
            res.s_vars_names = s_vars_names;
            res.o_vars_names = o_vars_names;
            res.n_vars = n_vars;
            res.s_vars = s_vars;
            res.o_vars = o_vars;

            // MainCalcProc stays null when the optimized expression supplies no calculation
            // delegate.
            res.MainCalcProc = opt_e.GetCalc() == null ? null : new ExprParser.CalcDelegate(opt_e.GetCalc().Invoke);
                
            return res;
        }
    }
}
