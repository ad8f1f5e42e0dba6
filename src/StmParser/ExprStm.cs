/*
 * Assignment statement: stores the value of an expression in a named variable each time it runs.
 */
using System;

namespace StmParser
{
    public sealed class ExprStm : StmBase
    {
        public string v_name;
        public ExprParser.IExpr Expression;

        public ExprStm(StmBlock sb, string text)
        {
            if (string.IsNullOrEmpty(v_name)) v_name = "";
            // Only the first "=" separates name from expression, so "x=y+1" gives name "x" and
            // expression "y+1".
            var par = StmParser_implementation______.StmParser_implementation______.SmartSplit(text, '=', 2);
            this.v_name = par[0];
            Expression = ExprParser.OptExprWrapper.FromExpr(ExprParser.Expr.FromString(par[1]), sb.NumVarNames, sb.StrVarNames, null);
        }

        /// <summary>
        /// The result type decides where SetVar stores the value, using the run's current
        /// variables.
        /// </summary>
        public override Action<ExecutingContext> GetCalc() =>
            context => context.SetVar(v_name, Expression.Calc(context.NumVars, context.StrVars));
    }
}
