/*
 * Input values that yield a result, optionally give a run-time action, and can be simplified
 * against known variable names.
 */
using System;
using System.Collections.Generic;

namespace StmParser
{
    public abstract class InputValue
    {
        public abstract object GetRes();

        /// <summary>
        /// By default no action runs for this value.
        /// </summary>
        public virtual Action<ExecutingContext> GetCalc()
        {
            return null;
        }

        /// <summary>
        /// By default the value is kept as it is.
        /// </summary>
        public virtual InputValue Optimize(List<string> nvn, List<string> svn)
        {
            return this;
        }
    }

    public abstract class InputSValue : InputValue
    {
        /// <summary>
        /// Holds the string result, empty until set.
        /// </summary>
        public string res;
        public InputSValue()
        {
            if (string.IsNullOrEmpty(res)) res = "";
        }
        public override object GetRes()
        {
            return res;
        }
    }

    /// <summary>
    /// A fixed string value given at construction.
    /// </summary>
    public class SInputSValue : InputSValue
    {
        public SInputSValue(string res)
        {
            this.res = res;
        }
    }
}

namespace StmParser
{
    /// <summary>
    /// The text of an expression's value, calculated each time the statement runs.
    /// </summary>
    public class DInputSValue : InputSValue
    {
        public ExprParser.IExpr Expression;

        /// <summary>
        /// The expression is bound to the block's variable names, as an assignment's is.
        /// </summary>
        public DInputSValue(string text, StmBlock sb)
        {
            Expression = ExprParser.OptExprWrapper.FromExpr(ExprParser.Expr.FromString(text), sb.NumVarNames, sb.StrVarNames, null);
        }

        public override Action<ExecutingContext> GetCalc() =>
            context => res = StmBase.ObjToStr(Expression.Calc(context.NumVars, context.StrVars));
    }

    /// <summary>
    /// The number an expression gives, calculated each time the statement runs.
    /// </summary>
    public class DInputNValue : InputValue
    {
        public double res;
        public ExprParser.IExpr Expression;

        public DInputNValue(string text, StmBlock sb)
        {
            Expression = ExprParser.OptExprWrapper.FromExpr(ExprParser.Expr.FromString(text), sb.NumVarNames, sb.StrVarNames, null);
        }

        public override object GetRes() => res;

        public override Action<ExecutingContext> GetCalc() =>
            context => res = (double)Expression.Calc(context.NumVars, context.StrVars);
    }
}
